/*
 * Connects the managed DocumentCollection to the host's document manager through one natively
 * allocated reactor and turns the host's document notifications into .NET events. Attach allocates
 * the reactor with odrxAlloc, stores a GCHandle to the collection in its slot and registers it
 * with the host. Each static Module1 callback recovers the collection from that handle, maps the
 * native document pointer to its wrapper through LookupDocument, and calls the matching Fire
 * method. Detach undoes Attach in reverse order after first dropping each document's reactor. A
 * to-be-destroyed notification raises its event and then forgets the wrapper, so m_documents no
 * longer holds the old wrapper if the address comes back.
 */
using System;
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// The document manager's reactor, registered with the host from module load to unload. It
    /// holds a GCHandle to the DocumentCollection.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CDocManagerReactor
    {
        /// <summary>
        /// Holds the raw GCHandle value, written and read through nint* casts. It must be freed
        /// with DestroyGcHandleSlot before the block itself is freed, or the collection stays
        /// rooted by native memory.
        /// </summary>
        internal GcHandleSlot m_manager;
    }

    public sealed partial class DocumentCollection
    {
        /// <summary>
        /// Null before Attach and again after Detach; while it is set, the block belongs to this
        /// collection and the host holds its address.
        /// </summary>
        private unsafe CDocManagerReactor* m_reactor;

        /// <summary>
        /// One backing delegate per event; a field is null while its event has no handlers, and
        /// that null is what each Fire method tests.
        /// </summary>
        private DocumentCollectionEventHandler m_pDocumentCreatedEvent;
        private DocumentCollectionEventHandler m_pDocumentToBeDestroyedEvent;
        private DocumentCollectionEventHandler m_pDocumentActivatedEvent;
        private DocumentDestroyedEventHandler m_pDocumentDestroyedEvent;
        private DocumentActivationChangedEventHandler m_pDocumentActivationChangedEvent;
        private DocumentLockModeWillChangeEventHandler m_pDocumentLockModeWillChangeEvent;
        private DocumentLockModeChangedEventHandler m_pDocumentLockModeChangedEvent;
        private DocumentLockModeChangeVetoedEventHandler m_pDocumentLockModeChangeVetoedEvent;

        /// <summary>Hooks the collection to the host's documents (module load).</summary>
        internal unsafe void Attach()
        {
            // The block comes from the host's allocator rather than the managed heap, so it never
            // moves and its address can be handed to native code; it goes back through odrxFree in
            // Detach.
            m_reactor = (CDocManagerReactor*)Module1.odrxAlloc((ulong)sizeof(CDocManagerReactor));
            *(nint*)&m_reactor->m_manager = (nint)GCHandle.Alloc(this);
            // Registration comes last, once the handle is in place, so a notification that arrives
            // right away already finds the collection.
            NativeMethods.gcDocManagerAddReactor(m_reactor);
        }

        /// <summary>Unhooks the collection and every document's reactor (module unload).</summary>
        internal unsafe void Detach()
        {
            // Each document reactor holds a handle to its Document, so dropping them here, before
            // the manager's own reactor, leaves no document reactor registered after unload;
            // DropReactor returns at once for a document that never had one.
            foreach (Document doc in m_documents.Values)
            {
                doc.DropReactor();
            }
            // The reactor is taken off the host before its handle and block are freed, so no later
            // callback can read a freed slot.
            NativeMethods.gcDocManagerRemoveReactor(m_reactor);
            // Frees the handle and zeroes the slot, so the collection is no longer rooted once the
            // block goes.
            Module1.DestroyGcHandleSlot(&m_reactor->m_manager);
            Module1.odrxFree(m_reactor);
            m_reactor = null;
        }

        /// <summary>A destroyed document's wrapper and reactor go; its address may come back.</summary>
        internal unsafe void Forget(GcApDocument* pDoc)
        {
            Document doc;
            // Only a document that was already wrapped can have a reactor to drop; an address that
            // was never looked up is ignored.
            if (m_documents.TryGetValue(new IntPtr(pDoc), out doc))
            {
                // The reactor goes before the dictionary entry because it holds a GCHandle to the
                // Document and would otherwise keep it alive and registered with the host.
                doc.DropReactor();
                m_documents.Remove(new IntPtr(pDoc));
            }
        }

        /// <summary>
        /// Each Fire method passes the collection as sender; when no handler is attached, the
        /// host's notification is dropped.
        /// </summary>
        internal void FireDocumentCreated(DocumentCollectionEventArgs e)
        {
            if (m_pDocumentCreatedEvent != null)
                m_pDocumentCreatedEvent(this, e);
        }

        internal void FireDocumentToBeDestroyed(DocumentCollectionEventArgs e)
        {
            if (m_pDocumentToBeDestroyedEvent != null)
                m_pDocumentToBeDestroyedEvent(this, e);
        }

        internal void FireDocumentActivated(DocumentCollectionEventArgs e)
        {
            if (m_pDocumentActivatedEvent != null)
                m_pDocumentActivatedEvent(this, e);
        }

        internal void FireDocumentDestroyed(DocumentDestroyedEventArgs e)
        {
            if (m_pDocumentDestroyedEvent != null)
                m_pDocumentDestroyedEvent(this, e);
        }

        internal void FireDocumentActivationChanged(DocumentActivationChangedEventArgs e)
        {
            if (m_pDocumentActivationChangedEvent != null)
                m_pDocumentActivationChangedEvent(this, e);
        }

        internal void FireDocumentLockModeWillChange(DocumentLockModeWillChangeEventArgs e)
        {
            if (m_pDocumentLockModeWillChangeEvent != null)
                m_pDocumentLockModeWillChangeEvent(this, e);
        }

        internal void FireDocumentLockModeChanged(DocumentLockModeChangedEventArgs e)
        {
            if (m_pDocumentLockModeChangedEvent != null)
                m_pDocumentLockModeChangedEvent(this, e);
        }

        internal void FireDocumentLockModeChangeVetoed(DocumentLockModeChangeVetoedEventArgs e)
        {
            if (m_pDocumentLockModeChangeVetoedEvent != null)
                m_pDocumentLockModeChangeVetoedEvent(this, e);
        }

        /// <summary>
        /// The custom accessors keep the delegate in the private field the Fire methods test, and
        /// Delegate.Remove yields null once the last handler goes. Adding a handler registers
        /// nothing with the host, because the manager reactor stays attached from Attach to Detach
        /// whatever the handlers are.
        /// </summary>
        public event DocumentCollectionEventHandler DocumentCreated
        {
            add { m_pDocumentCreatedEvent = (DocumentCollectionEventHandler)Delegate.Combine(m_pDocumentCreatedEvent, value); }
            remove { m_pDocumentCreatedEvent = (DocumentCollectionEventHandler)Delegate.Remove(m_pDocumentCreatedEvent, value); }
        }

        public event DocumentCollectionEventHandler DocumentToBeDestroyed
        {
            add { m_pDocumentToBeDestroyedEvent = (DocumentCollectionEventHandler)Delegate.Combine(m_pDocumentToBeDestroyedEvent, value); }
            remove { m_pDocumentToBeDestroyedEvent = (DocumentCollectionEventHandler)Delegate.Remove(m_pDocumentToBeDestroyedEvent, value); }
        }

        public event DocumentCollectionEventHandler DocumentActivated
        {
            add { m_pDocumentActivatedEvent = (DocumentCollectionEventHandler)Delegate.Combine(m_pDocumentActivatedEvent, value); }
            remove { m_pDocumentActivatedEvent = (DocumentCollectionEventHandler)Delegate.Remove(m_pDocumentActivatedEvent, value); }
        }

        public event DocumentDestroyedEventHandler DocumentDestroyed
        {
            add { m_pDocumentDestroyedEvent = (DocumentDestroyedEventHandler)Delegate.Combine(m_pDocumentDestroyedEvent, value); }
            remove { m_pDocumentDestroyedEvent = (DocumentDestroyedEventHandler)Delegate.Remove(m_pDocumentDestroyedEvent, value); }
        }

        public event DocumentActivationChangedEventHandler DocumentActivationChanged
        {
            add { m_pDocumentActivationChangedEvent = (DocumentActivationChangedEventHandler)Delegate.Combine(m_pDocumentActivationChangedEvent, value); }
            remove { m_pDocumentActivationChangedEvent = (DocumentActivationChangedEventHandler)Delegate.Remove(m_pDocumentActivationChangedEvent, value); }
        }

        public event DocumentLockModeWillChangeEventHandler DocumentLockModeWillChange
        {
            add { m_pDocumentLockModeWillChangeEvent = (DocumentLockModeWillChangeEventHandler)Delegate.Combine(m_pDocumentLockModeWillChangeEvent, value); }
            remove { m_pDocumentLockModeWillChangeEvent = (DocumentLockModeWillChangeEventHandler)Delegate.Remove(m_pDocumentLockModeWillChangeEvent, value); }
        }

        public event DocumentLockModeChangedEventHandler DocumentLockModeChanged
        {
            add { m_pDocumentLockModeChangedEvent = (DocumentLockModeChangedEventHandler)Delegate.Combine(m_pDocumentLockModeChangedEvent, value); }
            remove { m_pDocumentLockModeChangedEvent = (DocumentLockModeChangedEventHandler)Delegate.Remove(m_pDocumentLockModeChangedEvent, value); }
        }

        public event DocumentLockModeChangeVetoedEventHandler DocumentLockModeChangeVetoed
        {
            add { m_pDocumentLockModeChangeVetoedEvent = (DocumentLockModeChangeVetoedEventHandler)Delegate.Combine(m_pDocumentLockModeChangeVetoedEvent, value); }
            remove { m_pDocumentLockModeChangeVetoedEvent = (DocumentLockModeChangeVetoedEventHandler)Delegate.Remove(m_pDocumentLockModeChangeVetoedEvent, value); }
        }
    }
}

/// <summary>
/// The document manager reactor's notifications: each finds the DocumentCollection through the
/// reactor's handle slot and the documents through it.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Turns the slot's raw value back into a GCHandle; the slot holds a live handle from Attach
    /// until Detach frees it after taking the reactor off the host.
    /// </summary>
    internal static unsafe NordaRia.ApplicationServices.DocumentCollection GetDocumentManagerFromReactor(NordaRia.ApplicationServices.CDocManagerReactor* a)
    {
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)&a->m_manager);
        return (NordaRia.ApplicationServices.DocumentCollection)handle.Target;
    }

    internal static unsafe void OnDocumentCreated(NordaRia.ApplicationServices.CDocManagerReactor* a, GcApDocument* doc)
    {
        var mgr = GetDocumentManagerFromReactor(a);
        // The native pointer is mapped to the collection's Document wrapper before the event args
        // are built, so handlers see the managed document.
        mgr.FireDocumentCreated(new NordaRia.ApplicationServices.DocumentCollectionEventArgs(mgr.LookupDocument(doc)));
    }

    internal static unsafe void OnDocumentToBeDestroyed(NordaRia.ApplicationServices.CDocManagerReactor* a, GcApDocument* doc)
    {
        var mgr = GetDocumentManagerFromReactor(a);
        mgr.FireDocumentToBeDestroyed(new NordaRia.ApplicationServices.DocumentCollectionEventArgs(mgr.LookupDocument(doc)));
        // Forget runs only after the handlers return, so they still get the wrapper with its
        // reactor in place; afterwards both are gone.
        mgr.Forget(doc);
    }

    internal static unsafe void OnDocumentActivated(NordaRia.ApplicationServices.CDocManagerReactor* a, GcApDocument* doc)
    {
        var mgr = GetDocumentManagerFromReactor(a);
        mgr.FireDocumentActivated(new NordaRia.ApplicationServices.DocumentCollectionEventArgs(mgr.LookupDocument(doc)));
    }

    /// <summary>
    /// At this point only the file name is passed, so no wrapper is looked up.
    /// </summary>
    internal static unsafe void OnDocumentDestroyed(NordaRia.ApplicationServices.CDocManagerReactor* a, char* fileName)
        => GetDocumentManagerFromReactor(a).FireDocumentDestroyed(new NordaRia.ApplicationServices.DocumentDestroyedEventArgs(new string(fileName)));

    internal static unsafe void OnDocumentActivationChanged(NordaRia.ApplicationServices.CDocManagerReactor* a, bool newValue)
        => GetDocumentManagerFromReactor(a).FireDocumentActivationChanged(new NordaRia.ApplicationServices.DocumentActivationChangedEventArgs(newValue));

    /// <summary>
    /// The native modes arrive as ints and are cast straight to DocumentLockMode. The command name
    /// may be null, and StringOrNull passes null on instead of building a string from it.
    /// </summary>
    internal static unsafe void OnDocumentLockModeWillChange(NordaRia.ApplicationServices.CDocManagerReactor* a, GcApDocument* doc, int currentMode, int newMode, char* globalCommandName)
    {
        var mgr = GetDocumentManagerFromReactor(a);
        mgr.FireDocumentLockModeWillChange(new NordaRia.ApplicationServices.DocumentLockModeWillChangeEventArgs(mgr.LookupDocument(doc),
            (NordaRia.ApplicationServices.DocumentLockMode)currentMode, (NordaRia.ApplicationServices.DocumentLockMode)newMode, StringOrNull(globalCommandName)));
    }

    /// <summary>
    /// Same shape as the will-change case, but the previous mode comes first and the current mode
    /// second.
    /// </summary>
    internal static unsafe void OnDocumentLockModeChanged(NordaRia.ApplicationServices.CDocManagerReactor* a, GcApDocument* doc, int oldMode, int currentMode, char* globalCommandName)
    {
        var mgr = GetDocumentManagerFromReactor(a);
        mgr.FireDocumentLockModeChanged(new NordaRia.ApplicationServices.DocumentLockModeChangedEventArgs(mgr.LookupDocument(doc),
            (NordaRia.ApplicationServices.DocumentLockMode)oldMode, (NordaRia.ApplicationServices.DocumentLockMode)currentMode, StringOrNull(globalCommandName)));
    }

    internal static unsafe void OnDocumentLockModeChangeVetoed(NordaRia.ApplicationServices.CDocManagerReactor* a, GcApDocument* doc, char* globalCommandName)
    {
        var mgr = GetDocumentManagerFromReactor(a);
        // The command name comes before the document in this constructor, the reverse of the other
        // lock-mode args.
        mgr.FireDocumentLockModeChangeVetoed(new NordaRia.ApplicationServices.DocumentLockModeChangeVetoedEventArgs(StringOrNull(globalCommandName), mgr.LookupDocument(doc)));
    }
}
