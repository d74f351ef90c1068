// Host stand-in: the host's document manager: the active document, the document manager reactors
// the module registers (told of documents created, activated, destroyed, of activation being
// enabled or disabled, and of lock changes and vetoes), and the document locks.
using System;
using System.Collections.Generic;
using NordaRia.ApplicationServices;

internal static partial class NativeMethods
{
    /// <summary>The host's active document, or null when none is open.</summary>
    internal static unsafe GcApDocument* gcDocManagerCurDocument()
        => Host.ActiveDocument == null ? null : (GcApDocument*)Host.ActiveDocument.Pointer;

    internal static unsafe void gcDocManagerAddReactor(CDocManagerReactor* reactor) => Host.ManagerReactors.Add(new IntPtr(reactor));
    internal static unsafe void gcDocManagerRemoveReactor(CDocManagerReactor* reactor) => Host.ManagerReactors.Remove(new IntPtr(reactor));

    /// <summary>
    /// Locks a document: the manager hears the change coming, then either the change or, when the
    /// lock conflicts with another document's (an exclusive lock on either side), the veto.
    /// </summary>
    internal static unsafe int gcDocManagerLockDocument(GcApDocument* pDoc, int mode, char* globalCommandName, char* localCommandName, bool promptIfFails)
    {
        Host.HostDocument doc = Host.DocumentOf(new IntPtr(pDoc));
        int old = Host.LockModeOf(doc, true);
        Host.EachManagerReactor(r => Module1.OnDocumentLockModeWillChange(r, pDoc, old, mode, globalCommandName));
        if (Host.Documents.Exists(o => o != doc && o.Locks.Count > 0 && (mode == Host.ExclusiveWrite || o.Locks.Exists(l => l.Mode == Host.ExclusiveWrite))))
        {
            Host.EachManagerReactor(r => Module1.OnDocumentLockModeChangeVetoed(r, pDoc, globalCommandName));
            if (promptIfFails)
                Host.Out.WriteLine("\n" + Module1.StringOrNull(localCommandName != null ? localCommandName : globalCommandName) + ": the drawing is locked by another document.");
            return (int)Oda.OdResult.eNotApplicable;
        }
        doc.Locks.Add((mode, Module1.StringOrNull(globalCommandName)));
        Host.EachManagerReactor(r => Module1.OnDocumentLockModeChanged(r, pDoc, old, mode, globalCommandName));
        return 0;
    }

    /// <summary>Releases the document's innermost lock taken through LockDocument.</summary>
    internal static unsafe int gcDocManagerUnlockDocument(GcApDocument* pDoc)
    {
        Host.HostDocument doc = Host.DocumentOf(new IntPtr(pDoc));
        if (doc == null || doc.Locks.Count == 0)
            return (int)Oda.OdResult.eNotApplicable;
        var released = doc.Locks[doc.Locks.Count - 1];
        doc.Locks.RemoveAt(doc.Locks.Count - 1);
        char* command = released.Command == null ? null : Host.NewString(released.Command);
        Host.EachManagerReactor(r => Module1.OnDocumentLockModeChanged(r, pDoc, released.Mode, Host.LockModeOf(doc, true), command));
        Host.Free((IntPtr)command);
        return 0;
    }

    internal static unsafe int gcDocManagerLockMode(GcApDocument* pDoc, bool includeMyLocks) => Host.LockModeOf(Host.DocumentOf(new IntPtr(pDoc)), includeMyLocks);
}

internal static partial class Host
{
    public static readonly List<IntPtr> ManagerReactors = new List<IntPtr>();
    public static bool DocumentActivationEnabled = true;

    internal static unsafe void EachManagerReactor(ManagerCall call)
    {
        foreach (IntPtr r in ManagerReactors.ToArray())
            call((CDocManagerReactor*)r);
    }

    internal unsafe delegate void ManagerCall(CDocManagerReactor* reactor);

    /// <summary>The innermost lock taken through LockDocument (with includeMyLocks), else the command's.</summary>
    public static int LockModeOf(HostDocument doc, bool includeMyLocks)
        => includeMyLocks && doc.Locks.Count > 0 ? doc.Locks[doc.Locks.Count - 1].Mode : doc.CommandLock;

    static partial void DocumentOpened(HostDocument doc)
    {
        unsafe { EachManagerReactor(r => Module1.OnDocumentCreated(r, (GcApDocument*)doc.Pointer)); }
    }

    static partial void DocumentActivated(HostDocument previous, HostDocument doc)
    {
        if (doc != null)
            unsafe { EachManagerReactor(r => Module1.OnDocumentActivated(r, (GcApDocument*)doc.Pointer)); }
    }

    /// <summary>The user enables or disables switching documents; the manager hears the new value.</summary>
    public static void EnableDocumentActivation(bool enabled)
    {
        DocumentActivationEnabled = enabled;
        unsafe { EachManagerReactor(r => Module1.OnDocumentActivationChanged(r, enabled)); }
    }
}
