/*
 * Exposes a native document to managed code: each Document wraps a GcApDocument pointer and reads
 * it back through GetImpObj. Twelve public events keep their handlers in the delegate fields.
 * Adding a handler combines it into the list and calls reactorAddRef with that event's own bit
 * value. Removing one calls reactorRelease with the same bit only when the list actually changed.
 * Each event has an internal Fire method that invokes its list, and BeginDocumentClose handlers
 * can call Veto to set IsVetoed.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.ApplicationServices {
  /// <summary>
  /// Carries the command name for the command events; the public parameterless constructor leaves
  /// GlobalCommandName null, while the internal one stores the given name.
  /// </summary>
  public sealed class CommandEventArgs : EventArgs {
    private string m_globalcommandname;

    public CommandEventArgs() {
    }

    internal CommandEventArgs(string globalcommandname) {
      this.m_globalcommandname = globalcommandname;
    }

    public string GlobalCommandName {
      get { return this.m_globalcommandname; }
    }
  }

  /// <summary>
  /// Same shape as CommandEventArgs, but it can only be built internally; FireUnknownCommand passes
  /// it to UnknownCommand handlers.
  /// </summary>
  public sealed class UnknownCommandEventArgs : EventArgs {
    private string m_globalcommandname;

    internal UnknownCommandEventArgs(string globalcommandname) {
      this.m_globalcommandname = globalcommandname;
    }

    public string GlobalCommandName {
      get { return this.m_globalcommandname; }
    }
  }

  /// <summary>
  /// Holds the text handed to LispWillStart handlers as FirstLine; it is set only through the
  /// internal constructor.
  /// </summary>
  public sealed class LispWillStartEventArgs : EventArgs {
    private string m_firstline;

    internal LispWillStartEventArgs(string firstline) {
      this.m_firstline = firstline;
    }

    public string FirstLine {
      get { return this.m_firstline; }
    }
  }

  /// <summary>
  /// Lets BeginDocumentClose handlers refuse the close. Veto only ever sets the flag and nothing
  /// public clears it, so if any one of several handlers vetoes, IsVetoed stays true.
  /// </summary>
  public sealed class DocumentBeginCloseEventArgs : EventArgs {
    private bool m_veto;

    internal bool IsVetoed {
      get { return this.m_veto; }
    }

    public DocumentBeginCloseEventArgs() {
      this.m_veto = false;
    }

    public void Veto() {
      this.m_veto = true;
    }
  }

  [Wrapper("GcApDocument")]
  public sealed partial class Document : NordaRia.Runtime.DisposableWrapper {
    private NordaRia.EditorInput.Editor m_editor;
    /// <summary>
    /// Filled in by GraphicsManager on its first read and null until then.
    /// </summary>
    private NordaRia.GraphicsSystem.Manager m_gsManager;

    // The reactor and the handler lists behind the events below.
    internal unsafe CDocumentReactor* m_documentReactor;
    internal CommandEventHandler m_pCommandFailedEvent;
    internal CommandEventHandler m_pCommandCancelledEvent;
    internal CommandEventHandler m_pCommandEndedEvent;
    internal EventHandler m_pCloseAbortedEvent;
    internal EventHandler m_pLispCancelledEvent;
    internal DocumentBeginCloseEventHandler m_pBeginDocumentCloseEvent;
    internal EventHandler m_pCloseWillStartEvent;
    internal EventHandler m_pLispEndedEvent;
    internal UnknownCommandEventHandler m_pUnknownCommandEvent;
    internal LispWillStartEventHandler m_pLispWillStartEvent;
    internal CommandEventHandler m_pCommandWillStartEvent;
    internal EventHandler m_pImpliedSelectionChangedEvent;

    /// <summary>
    /// Reinterprets UnmanagedObject as the native document pointer that native calls such as
    /// gcdbPopDbmod take.
    /// </summary>
    internal unsafe GcApDocument *GetImpObj() {
      return (GcApDocument *)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Invokes every CommandFailed handler in the order they were added, and does nothing when none
    /// are attached. If a handler throws, the handlers after it are not called.
    /// </summary>
    internal void FireCommandFailed(CommandEventArgs e) {
      if (m_pCommandFailedEvent != null)
        m_pCommandFailedEvent(this, e);
    }

    internal void FireCommandCancelled(CommandEventArgs e) {
      if (m_pCommandCancelledEvent != null)
        m_pCommandCancelledEvent(this, e);
    }

    internal void FireCommandEnded(CommandEventArgs e) {
      if (m_pCommandEndedEvent != null)
        m_pCommandEndedEvent(this, e);
    }

    internal void FireCommandWillStart(CommandEventArgs e) {
      if (m_pCommandWillStartEvent != null)
        m_pCommandWillStartEvent(this, e);
    }

    internal void FireUnknownCommand(UnknownCommandEventArgs e) {
      if (m_pUnknownCommandEvent != null)
        m_pUnknownCommandEvent(this, e);
    }

    internal void FireLispCancelled(System.EventArgs e) {
      if (m_pLispCancelledEvent != null)
        m_pLispCancelledEvent(this, e);
    }

    internal void FireLispWillStart(LispWillStartEventArgs e) {
      if (m_pLispWillStartEvent != null)
        m_pLispWillStartEvent(this, e);
    }

    internal void FireLispEnded(EventArgs e) {
      if (m_pLispEndedEvent != null)
        m_pLispEndedEvent(this, e);
    }

    /// <summary>
    /// All handlers get the same args object, so a Veto from any of them shows in e.IsVetoed once
    /// this returns.
    /// </summary>
    internal void FireBeginDocumentClose(DocumentBeginCloseEventArgs e) {
      if (m_pBeginDocumentCloseEvent != null)
        m_pBeginDocumentCloseEvent(this, e);
    }

    internal void FireCloseAborted(EventArgs e) {
      if (m_pCloseAbortedEvent != null)
        m_pCloseAbortedEvent(this, e);
    }

    internal void FireCloseWillStart(EventArgs e) {
      if (m_pCloseWillStartEvent != null)
        m_pCloseWillStartEvent(this, e);
    }

    internal void FireImpliedSelectionChanged(EventArgs e) {
      if (m_pImpliedSelectionChangedEvent != null)
        m_pImpliedSelectionChangedEvent(this, e);
    }

    /// <summary>
    /// Builds a new wrapper on each call, so two calls with the same pointer give two distinct
    /// Document objects.
    /// </summary>
    public static unsafe Document Create(IntPtr unmanagedPointer) {
      return Create((GcApDocument*) unmanagedPointer.ToPointer());
    }

    internal unsafe static Document Create(GcApDocument *doc) {
      return new Document(doc);
    }

    /// <summary>
    /// Gets the COM IUnknown pointer of the given object through Marshal.GetIUnknownForObject and
    /// passes that raw pointer to FromAcadDocumentWorker to produce the Document.
    /// </summary>
    public static unsafe Document FromAcadDocument(Object acadDocument) {
      IntPtr unknown = Marshal.GetIUnknownForObject(acadDocument);
      return Document.FromAcadDocumentWorker((IUnknown*)(unknown.ToPointer()));
    }

    /// <summary>
    /// Same as calling the four-argument overload with Write mode, two null arguments and true.
    /// </summary>
    public NordaRia.ApplicationServices.DocumentLock LockDocument() {
      return this.LockDocument(NordaRia.ApplicationServices.DocumentLockMode.Write, null, null, true);
    }

    /// <summary>
    /// Hands this document's native pointer to gcdbPopDbmod and passes the returned status to
    /// Interop.Check.
    /// </summary>
    public unsafe void PopDbmod() {
      NordaRia.Runtime.Interop.Check(gcdbPopDbmod(GetImpObj()));
    }

    /// <summary>
    /// Same as calling LockMode(false).
    /// </summary>
    public NordaRia.ApplicationServices.DocumentLockMode LockMode() {
      return this.LockMode(false);
    }

    /// <summary>
    /// Adding combines the handler into the list and calls reactorAddRef(4096). Removing calls
    /// reactorRelease(4096) only if Delegate.Remove changed the list, so removing a handler that
    /// was never added releases nothing. Adding the same handler twice gives two AddRef calls, and
    /// it takes two removals to release both.
    /// </summary>
    public event System.EventHandler ImpliedSelectionChanged {
      add {
        m_pImpliedSelectionChangedEvent =
          (System.EventHandler)(System.Delegate.Combine(m_pImpliedSelectionChangedEvent, value));
        reactorAddRef(4096);
      }
      remove {
        System.EventHandler previous = m_pImpliedSelectionChangedEvent;
        m_pImpliedSelectionChangedEvent =
          (System.EventHandler)(System.Delegate.Remove(m_pImpliedSelectionChangedEvent, value));
        // Comparing against the list taken before removal is what keeps each release matched to an
        // earlier add.
        if (m_pImpliedSelectionChangedEvent != previous)
          reactorRelease(4096);
      }
    }

    /// <summary>
    /// Uses bit value 2048 and the same add and remove pairing as ImpliedSelectionChanged. No two
    /// events here share a bit value; the values run through powers of two from 2 to 4096, skipping
    /// 1.
    /// </summary>
    public event System.EventHandler CloseWillStart {
      add {
        m_pCloseWillStartEvent = (System.EventHandler)(System.Delegate.Combine(m_pCloseWillStartEvent, value));
        reactorAddRef(2048);
      }
      remove {
        System.EventHandler previous = m_pCloseWillStartEvent;
        m_pCloseWillStartEvent = (System.EventHandler)(System.Delegate.Remove(m_pCloseWillStartEvent, value));
        if (m_pCloseWillStartEvent != previous)
          reactorRelease(2048);
      }
    }

    /// <summary>
    /// Uses bit value 1024, paired the same way.
    /// </summary>
    public event System.EventHandler CloseAborted {
      add {
        m_pCloseAbortedEvent = (System.EventHandler)(System.Delegate.Combine(m_pCloseAbortedEvent, value));
        reactorAddRef(1024);
      }
      remove {
        System.EventHandler previous = m_pCloseAbortedEvent;
        m_pCloseAbortedEvent = (System.EventHandler)(System.Delegate.Remove(m_pCloseAbortedEvent, value));
        if (m_pCloseAbortedEvent != previous)
          reactorRelease(1024);
      }
    }

    /// <summary>
    /// Uses bit value 256. Its handlers receive a DocumentBeginCloseEventArgs they can veto.
    /// </summary>
    public event DocumentBeginCloseEventHandler BeginDocumentClose {
      add {
        m_pBeginDocumentCloseEvent =
          (DocumentBeginCloseEventHandler)(System.Delegate.Combine(m_pBeginDocumentCloseEvent, value));
        reactorAddRef(256);
      }
      remove {
        DocumentBeginCloseEventHandler previous = m_pBeginDocumentCloseEvent;
        m_pBeginDocumentCloseEvent =
          (DocumentBeginCloseEventHandler)(System.Delegate.Remove(m_pBeginDocumentCloseEvent, value));
        if (m_pBeginDocumentCloseEvent != previous)
          reactorRelease(256);
      }
    }

    /// <summary>
    /// Uses bit value 64.
    /// </summary>
    public event System.EventHandler LispCancelled {
      add {
        m_pLispCancelledEvent = (System.EventHandler)(System.Delegate.Combine(m_pLispCancelledEvent, value));
        reactorAddRef(64);
      }
      remove {
        System.EventHandler previous = m_pLispCancelledEvent;
        m_pLispCancelledEvent = (System.EventHandler)(System.Delegate.Remove(m_pLispCancelledEvent, value));
        if (m_pLispCancelledEvent != previous)
          reactorRelease(64);
      }
    }

    /// <summary>
    /// Uses bit value 512, which is not next to the other Lisp events' values 64 and 128.
    /// </summary>
    public event System.EventHandler LispEnded {
      add {
        m_pLispEndedEvent = (System.EventHandler)(System.Delegate.Combine(m_pLispEndedEvent, value));
        reactorAddRef(512);
      }
      remove {
        System.EventHandler previous = m_pLispEndedEvent;
        m_pLispEndedEvent = (System.EventHandler)(System.Delegate.Remove(m_pLispEndedEvent, value));
        if (m_pLispEndedEvent != previous)
          reactorRelease(512);
      }
    }

    /// <summary>
    /// Uses bit value 128. Handlers get the first line through LispWillStartEventArgs.
    /// </summary>
    public event LispWillStartEventHandler LispWillStart {
      add {
        m_pLispWillStartEvent = (LispWillStartEventHandler)(System.Delegate.Combine(m_pLispWillStartEvent, value));
        reactorAddRef(128);
      }
      remove {
        LispWillStartEventHandler previous = m_pLispWillStartEvent;
        m_pLispWillStartEvent = (LispWillStartEventHandler)(System.Delegate.Remove(m_pLispWillStartEvent, value));
        if (m_pLispWillStartEvent != previous)
          reactorRelease(128);
      }
    }

    /// <summary>
    /// Uses bit value 2, the lowest of the command events, which take 2, 4, 8 and 16.
    /// </summary>
    public event CommandEventHandler CommandFailed {
      add {
        m_pCommandFailedEvent = (CommandEventHandler)(System.Delegate.Combine(m_pCommandFailedEvent, value));
        reactorAddRef(2);
      }
      remove {
        CommandEventHandler previous = m_pCommandFailedEvent;
        m_pCommandFailedEvent = (CommandEventHandler)(System.Delegate.Remove(m_pCommandFailedEvent, value));
        if (m_pCommandFailedEvent != previous)
          reactorRelease(2);
      }
    }

    /// <summary>
    /// Uses bit value 4.
    /// </summary>
    public event CommandEventHandler CommandCancelled {
      add {
        m_pCommandCancelledEvent = (CommandEventHandler)(System.Delegate.Combine(m_pCommandCancelledEvent, value));
        reactorAddRef(4);
      }
      remove {
        CommandEventHandler previous = m_pCommandCancelledEvent;
        m_pCommandCancelledEvent = (CommandEventHandler)(System.Delegate.Remove(m_pCommandCancelledEvent, value));
        if (m_pCommandCancelledEvent != previous)
          reactorRelease(4);
      }
    }

    /// <summary>
    /// Uses bit value 8.
    /// </summary>
    public event CommandEventHandler CommandEnded {
      add {
        m_pCommandEndedEvent = (CommandEventHandler)(System.Delegate.Combine(m_pCommandEndedEvent, value));
        reactorAddRef(8);
      }
      remove {
        CommandEventHandler previous = m_pCommandEndedEvent;
        m_pCommandEndedEvent = (CommandEventHandler)(System.Delegate.Remove(m_pCommandEndedEvent, value));
        if (m_pCommandEndedEvent != previous)
          reactorRelease(8);
      }
    }

    /// <summary>
    /// Uses bit value 16.
    /// </summary>
    public event CommandEventHandler CommandWillStart {
      add {
        m_pCommandWillStartEvent = (CommandEventHandler)(System.Delegate.Combine(m_pCommandWillStartEvent, value));
        reactorAddRef(16);
      }
      remove {
        CommandEventHandler previous = m_pCommandWillStartEvent;
        m_pCommandWillStartEvent = (CommandEventHandler)(System.Delegate.Remove(m_pCommandWillStartEvent, value));
        if (m_pCommandWillStartEvent != previous)
          reactorRelease(16);
      }
    }

    /// <summary>
    /// Uses bit value 32, with its own args type that carries only the command name.
    /// </summary>
    public event UnknownCommandEventHandler UnknownCommand {
      add {
        m_pUnknownCommandEvent = (UnknownCommandEventHandler)(System.Delegate.Combine(m_pUnknownCommandEvent, value));
        reactorAddRef(32);
      }
      remove {
        UnknownCommandEventHandler previous = m_pUnknownCommandEvent;
        m_pUnknownCommandEvent = (UnknownCommandEventHandler)(System.Delegate.Remove(m_pUnknownCommandEvent, value));
        if (m_pUnknownCommandEvent != previous)
          reactorRelease(32);
      }
    }

    /// <summary>
    /// Created lazily on the first read and cached, so later reads return the same Manager without
    /// calling gcgsGetGsManager again.
    /// </summary>
    public unsafe NordaRia.GraphicsSystem.Manager GraphicsManager {
      get {
        if (m_gsManager == null) {
          IntPtr ptr = new IntPtr(gcgsGetGsManager(0));
          m_gsManager = new NordaRia.GraphicsSystem.Manager(ptr);
        }
        return m_gsManager;
      }
    }

    /// <summary>
    /// Calls TryGetDatabase on every read, because the result is not cached here.
    /// </summary>
    public NordaRia.DatabaseServices.Database Database {
      get { return TryGetDatabase(); }
    }
  }
}
