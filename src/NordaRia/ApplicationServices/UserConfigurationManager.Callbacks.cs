/*
 * Each host profile notification becomes a managed event: the host passes the registered reactor
 * block and a native name, the reactor's m_manager slot is turned back into the
 * UserConfigurationManager it was made for, and the name is copied into a new managed string
 * before the matching Fire method runs. The handlers run synchronously inside the host's call and
 * never see the host's pointer. A null name gives an empty string.
 */
using NordaRia.ApplicationServices;

/// <summary>
/// The profile manager reactor's callbacks: the host calls one for each registered reactor with
/// the profile's name, and it raises the event on the manager that the reactor's slot holds.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// The slot's value is the IntPtr that GCHandle.ToIntPtr gave when reactorAddRef made the
    /// reactor, so casting it back to GCHandle finds the same manager. The slot must still hold a
    /// live handle, so this is valid only while the reactor is registered.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe UserConfigurationManager GetProfileManagerFromHandle(GcHandleSlot* a)
    {
        // Only the slot's first pointer-size bytes are read; no field of GcHandleSlot is named.
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (UserConfigurationManager)handle.Target;
    }

    /// <summary>
    /// Every callback below has this one form and differs only in which Fire method it calls with
    /// the copied profile name.
    /// </summary>
    internal static unsafe void OnProfileSaving(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireProfileSaving(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnProfileSaved(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireProfileSaved(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnProfileResetting(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireProfileResetting(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnProfileReset(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireProfileReset(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnCurrentProfileSaving(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireCurrentProfileSaving(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnCurrentProfileSaved(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireCurrentProfileSaved(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnCurrentProfileResetting(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireCurrentProfileResetting(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnCurrentProfileReset(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireCurrentProfileReset(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnCurrentProfileChanging(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireCurrentProfileChanging(new ProfileEventArgs(new string(profileName)));

    internal static unsafe void OnCurrentProfileChanged(CProfileMgrReactorImpl* r, char* profileName)
        => GetProfileManagerFromHandle(&r->m_manager).FireCurrentProfileChanged(new ProfileEventArgs(new string(profileName)));
}
