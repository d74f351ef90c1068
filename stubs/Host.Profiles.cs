// Host stand-in: the host's profile manager (named profiles kept as registry keys, the current
// one, saving, resetting and switching them, each raising the registered profile reactors'
// callbacks with the profile's name) and the Win32 registry functions (Reg*), handed on to
// Microsoft.Win32.Registry. Mono keeps its registry in files: HKEY_CURRENT_USER under
// ~/.mono/registry, every other hive under $MONO_REGISTRY_PATH (read at its first use).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using NordaRia.ApplicationServices;

internal static partial class Host
{
    /// <summary>The hive that HKEY_CURRENT_USER stands for; a test may point it at another.</summary>
    public static RegistryKey UserRegistry { get; set; } = Registry.CurrentUser;

    /// <summary>The host's key under HKEY_CURRENT_USER that holds one subkey for each profile.</summary>
    public const string ProfilesKey = @"Software\NordaRia Host\Profiles";

    public static string CurrentProfile { get; private set; } = "Default";

    /// <summary>The current profile's key as a native string, made when first asked for.</summary>
    internal static unsafe char* CurrentProfileKey;

    internal static readonly List<IntPtr> ProfileReactors = new List<IntPtr>();

    /// <summary>Saves a profile: writes its key out to the registry's files.</summary>
    public static unsafe void SaveProfile(string name)
    {
        bool current = name == CurrentProfile;
        RaiseProfile(name, &Module1.OnProfileSaving);
        if (current)
            RaiseProfile(name, &Module1.OnCurrentProfileSaving);
        using (var key = UserRegistry.CreateSubKey(ProfilesKey + "\\" + name))
            key.Flush();
        RaiseProfile(name, &Module1.OnProfileSaved);
        if (current)
            RaiseProfile(name, &Module1.OnCurrentProfileSaved);
    }

    /// <summary>Resets a profile: its settings are dropped, so each reads as its default again.</summary>
    public static unsafe void ResetProfile(string name)
    {
        bool current = name == CurrentProfile;
        RaiseProfile(name, &Module1.OnProfileResetting);
        if (current)
            RaiseProfile(name, &Module1.OnCurrentProfileResetting);
        UserRegistry.DeleteSubKeyTree(ProfilesKey + "\\" + name, false);
        RaiseProfile(name, &Module1.OnProfileReset);
        if (current)
            RaiseProfile(name, &Module1.OnCurrentProfileReset);
    }

    /// <summary>Makes a profile the current one.</summary>
    public static unsafe void SetCurrentProfile(string name)
    {
        RaiseProfile(name, &Module1.OnCurrentProfileChanging);
        CurrentProfile = name;
        Free((IntPtr)CurrentProfileKey);
        CurrentProfileKey = null;
        RaiseProfile(name, &Module1.OnCurrentProfileChanged);
    }

    /// <summary>Calls one callback of each registered profile reactor with the profile's name.</summary>
    private static unsafe void RaiseProfile(string name, delegate*<CProfileMgrReactorImpl*, char*, void> callback)
    {
        var text = NewString(name);
        foreach (var r in ProfileReactors.ToArray())
            callback((CProfileMgrReactorImpl*)r, text);
        Free((IntPtr)text);
    }

    /// <summary>The registry key that a key handle stands for.</summary>
    internal static unsafe RegistryKey KeyOf(HKEY__* hKey)
        => hKey == Module1.HKEY_CURRENT_USER ? UserRegistry : Get<RegistryKey>(hKey);
}

internal static partial class NativeMethods
{
    internal static unsafe void gcProfileManagerAddReactor(CProfileMgrReactorImpl* r) => Host.ProfileReactors.Add((IntPtr)r);

    internal static unsafe void gcProfileManagerRemoveReactor(CProfileMgrReactorImpl* r) => Host.ProfileReactors.Remove((IntPtr)r);

    /// <summary>The current profile's key under HKEY_CURRENT_USER; the host keeps the string.</summary>
    internal static unsafe char* gcProfileManagerCurrentProfileKey()
    {
        if (Host.CurrentProfileKey == null)
            Host.CurrentProfileKey = Host.NewString(Host.ProfilesKey + "\\" + Host.CurrentProfile);
        return Host.CurrentProfileKey;
    }
}

/// <summary>
/// Win32's registry functions over Microsoft.Win32.Registry: a key handle is a native block mapped
/// to its RegistryKey; results are Win32 error codes (0 done, 2 not found, 234 buffer too small).
/// Values are DWORDs (type 4) or zero-terminated strings (type 1).
/// </summary>
internal partial class Module1
{
    internal static unsafe HKEY__* HKEY_CURRENT_USER => (HKEY__*)unchecked((nint)(int)0x80000001);

    internal static unsafe int RegCreateKey(HKEY__* hKey, char* subKey, HKEY__** result)
    {
        *result = (HKEY__*)Host.New(Host.KeyOf(hKey).CreateSubKey(new string(subKey)));
        return 0;
    }

    /// <summary>The key is writable when samDesired asks for KEY_SET_VALUE (2).</summary>
    internal static unsafe int RegOpenKeyEx(HKEY__* hKey, char* subKey, uint options, uint samDesired, HKEY__** result)
    {
        var key = Host.KeyOf(hKey).OpenSubKey(new string(subKey), (samDesired & 2) != 0);
        if (key == null)
            return 2;
        *result = (HKEY__*)Host.New(key);
        return 0;
    }

    internal static unsafe int RegCloseKey(HKEY__* hKey)
    {
        Host.KeyOf(hKey).Close();
        Host.Delete((IntPtr)hKey);
        return 0;
    }

    /// <summary>With no data buffer it only tells the value's type and size.</summary>
    internal static unsafe int RegQueryValueEx(HKEY__* hKey, char* valueName, uint* reserved, uint* type, byte* data, uint* cbData)
    {
        var value = Host.KeyOf(hKey).GetValue(new string(valueName));
        if (value == null)
            return 2;
        var bytes = value is int i ? BitConverter.GetBytes(i) : Encoding.Unicode.GetBytes((string)value + "\0");
        if (type != null)
            *type = value is int ? 4u : 1u;
        if (data != null && *cbData < bytes.Length)
        {
            *cbData = (uint)bytes.Length;
            return 234;
        }
        if (data != null)
            Marshal.Copy(bytes, 0, (IntPtr)data, bytes.Length);
        if (cbData != null)
            *cbData = (uint)bytes.Length;
        return 0;
    }

    internal static unsafe int RegSetValueEx(HKEY__* hKey, char* valueName, uint reserved, uint type, byte* data, uint cbData)
    {
        if (type == 4)
            Host.KeyOf(hKey).SetValue(new string(valueName), *(int*)data, RegistryValueKind.DWord);
        else
            Host.KeyOf(hKey).SetValue(new string(valueName), new string((char*)data, 0, (int)cbData / 2).TrimEnd('\0'), RegistryValueKind.String);
        return 0;
    }

    internal static unsafe int RegDeleteValue(HKEY__* hKey, char* valueName)
    {
        var key = Host.KeyOf(hKey);
        if (key.GetValue(new string(valueName)) == null)
            return 2;
        key.DeleteValue(new string(valueName));
        return 0;
    }

    /// <summary>Deletes a subkey with all its subkeys and values.</summary>
    internal static unsafe int RegDeleteTree(HKEY__* hKey, char* subKey)
    {
        var key = Host.KeyOf(hKey);
        using (var sub = key.OpenSubKey(new string(subKey)))
            if (sub == null)
                return 2;
        key.DeleteSubKeyTree(new string(subKey));
        return 0;
    }
}
