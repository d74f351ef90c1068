using System;
using System.IO;
using Xunit;

namespace NordaRia.Tests
{
    /// <summary>
    /// The host's state is process-wide, so every test class joins this one collection and runs
    /// alone; each test scripts the host's command line through Answer.
    /// </summary>
    [CollectionDefinition("host", DisableParallelization = true)]
    public sealed class HostCollection { }

    [Collection("host")]
    public abstract class HostTest : IDisposable
    {
        protected readonly StringWriter Echo = new StringWriter();

        protected HostTest()
        {
            Host.Load();
            Host.Out = Echo;
            Host.In = new StringReader("");
        }

        /// <summary>Sets the answers that the host's command line will read, one a line.</summary>
        protected static void Answer(params string[] lines)
        {
            Host.In = new StringReader(string.Join("\n", lines) + "\n");
        }

        public virtual void Dispose()
        {
            Host.In = Console.In;
            Host.Out = Console.Out;
        }
    }
}
