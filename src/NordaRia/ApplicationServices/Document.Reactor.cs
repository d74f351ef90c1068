using System;
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// The document's reactor, registered with the host while the document has event handlers. It
    /// holds a GCHandle to the Document, through which the host's notifications reach it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CDocumentReactor
    {
        internal GcHandleSlot m_document;
        internal int m_refs;
    }

    public sealed partial class Document
    {
        /// <summary>
        /// The first add registers the reactor with the host. Every notification is forwarded and
        /// each Fire method skips an event that has no handler, so the reactor only counts the adds
        /// of all events together, as the plot reactor manager does.
        /// </summary>
        internal unsafe void reactorAddRef(int bit)
        {
            if (m_documentReactor == null)
            {
                m_documentReactor = (CDocumentReactor*)Module1.odrxAlloc((ulong)sizeof(CDocumentReactor));
                *(nint*)&m_documentReactor->m_document = (nint)GCHandle.Alloc(this);
                NativeMethods.gcDocManagerAddDocumentReactor(m_documentReactor, GetImpObj());
            }
            m_documentReactor->m_refs++;
        }

        /// <summary>
        /// The remove that brings the count back to zero takes the reactor off the host. A reactor
        /// already dropped with its document (or at unload) has nothing left to count.
        /// </summary>
        internal unsafe void reactorRelease(int bit)
        {
            if (m_documentReactor != null && --m_documentReactor->m_refs == 0)
            {
                DropReactor();
            }
        }

        internal unsafe void DropReactor()
        {
            if (m_documentReactor == null)
            {
                return;
            }
            NativeMethods.gcDocManagerRemoveDocumentReactor(m_documentReactor, GetImpObj());
            Module1.DestroyGcHandleSlot(&m_documentReactor->m_document);
            Module1.odrxFree(m_documentReactor);
            m_documentReactor = null;
        }
    }
}

/// <summary>
/// The document reactor's notifications: each finds the Document through the reactor's handle slot.
/// </summary>
internal partial class Module1
{
    internal static unsafe NordaRia.ApplicationServices.Document GetDocumentFromReactor(NordaRia.ApplicationServices.CDocumentReactor* a)
    {
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)&a->m_document);
        return (NordaRia.ApplicationServices.Document)handle.Target;
    }

    internal static unsafe string StringOrNull(char* s)
    {
        return s == null ? null : new string(s);
    }

    internal static unsafe void OnCommandWillStart(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmd)
        => GetDocumentFromReactor(a).FireCommandWillStart(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmd)));

    internal static unsafe void OnCommandEnded(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmd)
        => GetDocumentFromReactor(a).FireCommandEnded(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmd)));

    internal static unsafe void OnCommandCancelled(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmd)
        => GetDocumentFromReactor(a).FireCommandCancelled(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmd)));

    internal static unsafe void OnCommandFailed(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmd)
        => GetDocumentFromReactor(a).FireCommandFailed(new NordaRia.ApplicationServices.CommandEventArgs(new string(cmd)));

    internal static unsafe void OnUnknownCommand(NordaRia.ApplicationServices.CDocumentReactor* a, char* cmd)
        => GetDocumentFromReactor(a).FireUnknownCommand(new NordaRia.ApplicationServices.UnknownCommandEventArgs(new string(cmd)));

    internal static unsafe void OnLispWillStart(NordaRia.ApplicationServices.CDocumentReactor* a, char* firstLine)
        => GetDocumentFromReactor(a).FireLispWillStart(new NordaRia.ApplicationServices.LispWillStartEventArgs(new string(firstLine)));

    internal static unsafe void OnLispEnded(NordaRia.ApplicationServices.CDocumentReactor* a)
        => GetDocumentFromReactor(a).FireLispEnded(new System.EventArgs());

    internal static unsafe void OnLispCancelled(NordaRia.ApplicationServices.CDocumentReactor* a)
        => GetDocumentFromReactor(a).FireLispCancelled(new System.EventArgs());

    /// <summary>Returns true when a handler vetoed the close.</summary>
    internal static unsafe bool OnBeginDocumentClose(NordaRia.ApplicationServices.CDocumentReactor* a)
    {
        var e = new NordaRia.ApplicationServices.DocumentBeginCloseEventArgs();
        GetDocumentFromReactor(a).FireBeginDocumentClose(e);
        return e.IsVetoed;
    }

    internal static unsafe void OnCloseWillStart(NordaRia.ApplicationServices.CDocumentReactor* a)
        => GetDocumentFromReactor(a).FireCloseWillStart(new System.EventArgs());

    internal static unsafe void OnCloseAborted(NordaRia.ApplicationServices.CDocumentReactor* a)
        => GetDocumentFromReactor(a).FireCloseAborted(new System.EventArgs());

    internal static unsafe void OnImpliedSelectionChanged(NordaRia.ApplicationServices.CDocumentReactor* a)
        => GetDocumentFromReactor(a).FireImpliedSelectionChanged(new System.EventArgs());
}
