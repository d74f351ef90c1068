/*
 * Tests the user configuration manager's profile events and its registry-backed configuration
 * sections against a registry hive kept in a test folder. Before any test runs, the static
 * constructor points Mono's registry at a fresh temp folder and makes Registry.Users the host's
 * user hive. Tests set the current profile through the host, open it as an IConfigurationSection,
 * and write, read and delete properties and subsections. The event tests check the order and
 * profile names, and that no profile reactors remain once the handlers are removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using NordaRia.ApplicationServices;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class ProfileTests : HostTest
    {
        /// <summary>
        /// Mono keeps HKEY_CURRENT_USER under ~/.mono and every other hive where MONO_REGISTRY_PATH
        /// says at the hive's first use: the host's user hive becomes one in a folder of the tests.
        /// </summary>
        static ProfileTests()
        {
            // Deleting the folder first makes each test run start from an empty hive.
            string folder = Path.Combine(Path.GetTempPath(), "NordaRia.ProfileTests");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
            // The environment variable is set before Registry.Users is touched here, so the hive
            // is read from the folder.
            Host.UserRegistry = Registry.Users;
        }

        /// <summary>
        /// Every call reads the application's manager, so all tests share one manager.
        /// </summary>
        private static UserConfigurationManager Manager => Application.UserConfigurationManager;

        [Fact]
        public void HostSaveResetAndSwitchRaiseTheEventsWithTheProfileName()
        {
            var log = new List<string>();
            // AddEventHandler with a ProfileEventHandler only works if every public event of the
            // manager uses that delegate type.
            var events = typeof(UserConfigurationManager).GetEvents();
            var handlers = events.Select(ev =>
            {
                ProfileEventHandler h = (s, e) => log.Add(ev.Name + ":" + e.ProfileName);
                ev.AddEventHandler(Manager, h);
                return h;
            }).ToArray();
            // Removing fresh lambdas that were never added must leave the handlers above in place.
            foreach (var ev in events)
                ev.RemoveEventHandler(Manager, (ProfileEventHandler)((s, e) => { }));

            Host.SetCurrentProfile("Drafting");
            Host.SaveProfile("Drafting");
            Host.ResetProfile("Plain");
            // handlers[i] pairs with events[i] because ToArray kept the order of Select.
            for (int i = 0; i < events.Length; i++)
                events[i].RemoveEventHandler(Manager, handlers[i]);

            // Setting the current profile raises changing and changed, saving raises both the
            // general and the current-profile save events, and resetting raises resetting and
            // reset, each with the name given to the host.
            Assert.Equal(new[]
            {
                "CurrentProfileChanging:Drafting", "CurrentProfileChanged:Drafting",
                "ProfileSaving:Drafting", "CurrentProfileSaving:Drafting",
                "ProfileSaved:Drafting", "CurrentProfileSaved:Drafting",
                "ProfileResetting:Plain", "ProfileReset:Plain",
            }, log);
            Assert.Empty(Host.ProfileReactors);
        }

        [Fact]
        public void CurrentProfileSectionKeepsPropertiesAndSubsections()
        {
            Host.SetCurrentProfile("Sections");
            IConfigurationSection section = Manager.OpenCurrentProfile();
            // An int and a double are written, and a subsection gets one string; Scale is then
            // deleted, so after reopening only Count and Plugin remain.
            section.WriteProperty("Count", 3);
            section.WriteProperty("Scale", 2.5);
            IConfigurationSection plugin = section.CreateSubsection("Plugin");
            plugin.WriteProperty("Mode", "Fast");
            plugin.Close();
            section.Delete("Scale");
            section.Close();

            section = Manager.OpenCurrentProfile();
            // The second argument of ReadProperty is returned when the property is absent.
            Assert.Equal(3, section.ReadProperty("Count", 0));
            Assert.False(section.Contains("Scale"));
            plugin = section.OpenSubsection("Plugin");
            Assert.Equal("Fast", plugin.ReadProperty("Mode", ""));
            plugin.Close();
            section.DeleteSubsection("Plugin");
            Assert.False(section.ContainsSubsection("Plugin"));
            section.Close();
            // The section writes straight into the registry: the value sits as the int 3 under the
            // profiles key, in a subkey named for the profile.
            Assert.Equal(3, Host.UserRegistry.OpenSubKey(Host.ProfilesKey + @"\Sections").GetValue("Count"));
        }

        [Fact]
        public unsafe void ReadOnlySectionRefusesWrites()
        {
            Host.SetCurrentProfile("ReadOnly");
            IConfigurationSection profile = Manager.OpenCurrentProfile();
            // Locked is created through a writable section so that the read-only section below has
            // a subsection to open.
            profile.CreateSubsection("Locked").Close();
            profile.Close();
            HKEY__* hKey = null;
            // The current profile's key is opened directly and wrapped with the flag true; writes
            // through it are expected to throw NotOpenForWrite, and deletes in a subsection opened
            // from it throw as well.
            Module1.RegOpenKeyEx(Module1.HKEY_CURRENT_USER, NativeMethods.gcProfileManagerCurrentProfileKey(), 0, 0x20019, &hKey);
            var section = new ConfigurationSectionOnRegistry(hKey, true);

            var error = Assert.Throws<NordaRia.Runtime.Exception>(() => section.WriteProperty("Count", 1));
            Assert.Equal(NordaRia.Runtime.ErrorStatus.NotOpenForWrite, error.ErrorStatus);
            IConfigurationSection locked = section.OpenSubsection("Locked");
            Assert.Throws<NordaRia.Runtime.Exception>(() => locked.Delete("Count"));
            locked.Close();
            section.Close();
        }

        [Fact]
        public void MissingPropertyGivesItsDefaultAlsoAfterTheHostResetsTheProfile()
        {
            Host.SetCurrentProfile("Resetting");
            IConfigurationSection section = Manager.OpenCurrentProfile();
            section.WriteProperty("Color", "Red");
            section.Close();

            // The reset removes the stored Color, so the next read falls back to the default Blue.
            Host.ResetProfile("Resetting");

            section = Manager.OpenCurrentProfile();
            Assert.Equal("Blue", section.ReadProperty("Color", "Blue"));
            section.Close();
        }

        [Fact]
        public void NoEventAfterItsHandlerIsRemoved()
        {
            var log = new List<string>();
            ProfileEventHandler first = (s, e) => log.Add("first");
            ProfileEventHandler second = (s, e) => log.Add("second");
            Manager.ProfileSaved += first;
            Manager.ProfileSaved += second;

            // Only second is left at the first save; once second is removed, the next save logs
            // nothing and no reactor is left.
            Manager.ProfileSaved -= first;
            Host.SaveProfile("Kept");
            Manager.ProfileSaved -= second;
            Host.SaveProfile("Kept");

            Assert.Equal(new[] { "second" }, log);
            Assert.Empty(Host.ProfileReactors);
        }
    }
}
