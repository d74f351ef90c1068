/*
 * Unloads and reloads the host's module, expecting Module1.cim to be null after Unload and set
 * again after Load, the API version to read 3.5 and the document manager to exist.
 */
using Xunit;

namespace NordaRia.Tests
{
    public sealed class ModuleLoadTests : HostTest
    {
        [Fact]
        public void HostLoadsReadsVersionAndUnloadsTheModule()
        {
            Host.Unload();
            Assert.False(Host.Loaded);
            unsafe { Assert.True(Module1.cim == null); }

            Host.Load();

            Assert.True(Host.Loaded);
            Assert.Equal(new System.Version(3, 5, 0, 0), Host.ApiVersion);
            unsafe { Assert.True(Module1.cim != null); }
            Assert.NotNull(NordaRia.ApplicationServices.Application.DocumentManager);
        }
    }
}
