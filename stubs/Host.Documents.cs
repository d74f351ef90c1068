// Host stand-in: the host's documents beyond the core (Host.cs): each document's lock (the locks
// taken through the module and the lock of a running command), its modification flag (DBMOD) with
// its stack, its transaction manager and graphics system manager, its COM document, the document
// reactors the module registers, and the host's actions on documents: running a named command or a
// LISP expression, closing (a handler can veto) and telling the implied selection changed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NordaRia.ApplicationServices;

internal static partial class Host
{
    public sealed partial class HostDocument
    {
        /// <summary>The locks taken through LockDocument, innermost last, with their command names.</summary>
        public readonly List<(int Mode, string Command)> Locks = new List<(int Mode, string Command)>();
        /// <summary>The lock of the command running in the document (NotLocked when none runs).</summary>
        public int CommandLock = NotLocked;
        public int Dbmod;
        public readonly Stack<int> DbmodStack = new Stack<int>();
        public readonly List<IntPtr> DocumentReactors = new List<IntPtr>();
        public IntPtr TransactionManager, GraphicsManager;
        public ComDocument Com;
        /// <summary>How the running command ends: 0 ended, 1 cancelled, 2 failed.</summary>
        public int CommandOutcome;
    }

    internal sealed class GraphicsManagerState { public HostDocument Document; public long View; }
    internal sealed class TransactionManagerState { public HostDocument Document; }
    internal sealed class TransactionState { public IntPtr Manager; }

    public const int AutoWrite = 1, NotLocked = 2, ExclusiveWrite = 64;

    /// <summary>The host's COM document, as its automation API hands it to a plug-in.</summary>
    [ComVisible(true)]
    public sealed class ComDocument { public HostDocument Document; }

    /// <summary>The host's commands by name; a command cancels by throwing OperationCanceledException.</summary>
    public static readonly Dictionary<string, Action> Commands = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);

    public static ComDocument ComDocumentOf(HostDocument doc) => doc.Com ?? (doc.Com = new ComDocument { Document = doc });

    private static void EachDocumentReactor(HostDocument doc, Action<IntPtr> call)
    {
        foreach (IntPtr r in doc.DocumentReactors.ToArray())
            call(r);
    }

    /// <summary>Runs a named command in the active document; false when it is unknown or does not end.</summary>
    public static unsafe bool RunCommand(string name)
    {
        HostDocument doc = ActiveDocument;
        if (!Commands.TryGetValue(name, out Action body))
        {
            char* text = NewString(name);
            EachDocumentReactor(doc, r => Module1.OnUnknownCommand((CDocumentReactor*)r, text));
            Free((IntPtr)text);
            return false;
        }
        BeginCommand(doc, name);
        try
        {
            body();
            doc.Dbmod |= 1;
        }
        catch (OperationCanceledException) { doc.CommandOutcome = 1; }
        catch (Exception) { doc.CommandOutcome = 2; }
        bool ended = doc.CommandOutcome == 0;
        EndCommand(doc, name);
        return ended;
    }

    /// <summary>A command starts: the document reactors hear it and the command locks the document.</summary>
    static partial void CommandStarting(HostDocument doc, string name)
    {
        unsafe
        {
            char* text = NewString(name);
            EachDocumentReactor(doc, r => Module1.OnCommandWillStart((CDocumentReactor*)r, text));
            ChangeCommandLock(doc, AutoWrite, text);
            Free((IntPtr)text);
        }
    }

    /// <summary>A command ends: its lock goes and the reactors hear how it ended.</summary>
    static partial void CommandFinished(HostDocument doc, string name)
    {
        unsafe
        {
            char* text = NewString(name);
            ChangeCommandLock(doc, NotLocked, text);
            int outcome = doc.CommandOutcome;
            doc.CommandOutcome = 0;
            EachDocumentReactor(doc, r =>
            {
                if (outcome == 0) Module1.OnCommandEnded((CDocumentReactor*)r, text);
                else if (outcome == 1) Module1.OnCommandCancelled((CDocumentReactor*)r, text);
                else Module1.OnCommandFailed((CDocumentReactor*)r, text);
            });
            Free((IntPtr)text);
        }
    }

    private static unsafe void ChangeCommandLock(HostDocument doc, int mode, char* command)
    {
        int old = LockModeOf(doc, true);
        EachManagerReactor(r => Module1.OnDocumentLockModeWillChange(r, (GcApDocument*)doc.Pointer, old, mode, command));
        doc.CommandLock = mode;
        EachManagerReactor(r => Module1.OnDocumentLockModeChanged(r, (GcApDocument*)doc.Pointer, old, LockModeOf(doc, true), command));
    }

    /// <summary>
    /// Evaluates a LISP expression in the active document: it ends when its parentheses balance,
    /// and an unbalanced one is cancelled with an error.
    /// </summary>
    public static unsafe bool RunLisp(string expression)
    {
        HostDocument doc = ActiveDocument;
        char* firstLine = NewString(expression.Split('\n')[0]);
        EachDocumentReactor(doc, r => Module1.OnLispWillStart((CDocumentReactor*)r, firstLine));
        Free((IntPtr)firstLine);
        int depth = 0;
        foreach (char c in expression)
            if ((depth += c == '(' ? 1 : c == ')' ? -1 : 0) < 0)
                break;
        if (depth != 0)
        {
            Out.WriteLine("; error: malformed list on input");
            EachDocumentReactor(doc, r => Module1.OnLispCancelled((CDocumentReactor*)r));
            return false;
        }
        EachDocumentReactor(doc, r => Module1.OnLispEnded((CDocumentReactor*)r));
        return true;
    }

    /// <summary>The host saves DBMOD, as before an operation that must not mark the drawing changed.</summary>
    public static void PushDbmod(HostDocument doc) => doc.DbmodStack.Push(doc.Dbmod);

    /// <summary>The document's implied (pickfirst) selection changed.</summary>
    public static unsafe void ImpliedSelectionChanged(HostDocument doc)
        => EachDocumentReactor(doc, r => Module1.OnImpliedSelectionChanged((CDocumentReactor*)r));

    /// <summary>
    /// Closes a document: a veto of a close handler aborts it; otherwise the document goes, the
    /// last remaining one becomes active, and the document manager hears it.
    /// </summary>
    public static unsafe bool CloseDocument(HostDocument doc)
    {
        bool vetoed = false;
        EachDocumentReactor(doc, r => vetoed |= Module1.OnBeginDocumentClose((CDocumentReactor*)r));
        if (vetoed)
        {
            EachDocumentReactor(doc, r => Module1.OnCloseAborted((CDocumentReactor*)r));
            return false;
        }
        EachDocumentReactor(doc, r => Module1.OnCloseWillStart((CDocumentReactor*)r));
        EachManagerReactor(r => Module1.OnDocumentToBeDestroyed(r, (GcApDocument*)doc.Pointer));
        Documents.Remove(doc);
        if (ActiveDocument == doc)
            Activate(Documents.Count > 0 ? Documents[Documents.Count - 1] : null);
        doc.DocumentReactors.Clear();
        foreach (IntPtr p in new[] { doc.Pointer, doc.Database, doc.TransactionManager, doc.GraphicsManager })
            Free(p);
        char* name = NewString(doc.Name);
        EachManagerReactor(r => Module1.OnDocumentDestroyed(r, name));
        Free((IntPtr)name);
        return true;
    }
}

namespace NordaRia.ApplicationServices
{
    /// <summary>The host functions that Document calls by their bare names.</summary>
    public sealed partial class Document
    {
        /// <summary>Restores the DBMOD saved last; nothing saved: not applicable.</summary>
        private static unsafe int gcdbPopDbmod(GcApDocument* doc)
        {
            Host.HostDocument d = Host.DocumentOf(new IntPtr(doc));
            if (d.DbmodStack.Count == 0)
                return (int)Oda.OdResult.eNotApplicable;
            d.Dbmod = d.DbmodStack.Pop();
            return 0;
        }

        /// <summary>The graphics system manager of the active document's view (0: the current one).</summary>
        private static unsafe void* gcgsGetGsManager(long view)
        {
            Host.HostDocument d = Host.ActiveDocument;
            if (d.GraphicsManager == IntPtr.Zero)
                d.GraphicsManager = Host.New(new Host.GraphicsManagerState { Document = d, View = view });
            return d.GraphicsManager.ToPointer();
        }
    }
}

internal static partial class NativeMethods
{
    internal static unsafe void gcDocManagerAddDocumentReactor(CDocumentReactor* reactor, GcApDocument* doc)
        => Host.DocumentOf(new IntPtr(doc))?.DocumentReactors.Add(new IntPtr(reactor));

    internal static unsafe void gcDocManagerRemoveDocumentReactor(CDocumentReactor* reactor, GcApDocument* doc)
        => Host.DocumentOf(new IntPtr(doc))?.DocumentReactors.Remove(new IntPtr(reactor));

    internal static unsafe void* gcdbDocumentDatabase(GcApDocument* doc)
        => (Host.DocumentOf(new IntPtr(doc))?.Database ?? IntPtr.Zero).ToPointer();

    internal static unsafe OdTransactionManager* gcdbTransactionManager(GcApDocument* doc)
    {
        Host.HostDocument d = Host.DocumentOf(new IntPtr(doc));
        if (d.TransactionManager == IntPtr.Zero)
            d.TransactionManager = Host.New(new Host.TransactionManagerState { Document = d });
        return (OdTransactionManager*)d.TransactionManager;
    }

    /// <summary>A transaction of the manager; deleting its block ends it.</summary>
    internal static unsafe void* gcdbStartTransaction(OdTransactionManager* manager)
        => Host.New(new Host.TransactionState { Manager = new IntPtr(manager) }).ToPointer();

    internal static unsafe GcApDocument* gcDocManagerDocumentFromCom(IUnknown* unknown)
        => Marshal.GetObjectForIUnknown(new IntPtr(unknown)) is Host.ComDocument com ? (GcApDocument*)com.Document.Pointer : null;
}
