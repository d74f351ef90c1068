using System;
using System.Collections.Generic;
using NordaRia.ApplicationServices;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class DocumentTests : HostTest
    {
        private readonly List<string> m_seen = new List<string>();
        private static DocumentCollection Dm => Application.DocumentManager;
        /// <summary>
        /// Goes through the managed document's native pointer to the host's own document, so the
        /// name comes from the host side.
        /// </summary>
        private static string NameOf(Document doc) => Host.DocumentOf(doc.UnmanagedObject).Name;

        [Fact]
        public void ActiveDocumentHandsOnEditorDatabaseGraphicsAndComDocument()
        {
            Host.HostDocument host = Host.OpenDocument("doc1.dwg");
            Document doc = Dm.MdiActiveDocument;
            // Assert.Same demands the very same managed instance back, not an equal wrapper; the
            // COM round trip below is held to the same rule.
            Assert.Same(doc, doc.Editor.Document);
            Assert.Equal(host.Database, doc.Database.UnmanagedObject);
            Assert.Same(host, Host.Get<Host.GraphicsManagerState>(doc.GraphicsManager.UnmanagedObject).Document);
            Assert.Same(doc, Document.FromAcadDocument(Host.ComDocumentOf(host)));
            Host.CloseDocument(host);
        }

        [Fact]
        public void PopDbmodRestoresTheFlagSavedBeforeACommandSetIt()
        {
            Host.HostDocument host = Host.OpenDocument("doc2.dwg");
            // An empty command; the assertion below shows that running it leaves Dbmod at 1.
            Host.Commands["TOUCH"] = () => { };
            Host.PushDbmod(host);
            Host.RunCommand("TOUCH");
            Assert.Equal(1, host.Dbmod);
            // PopDbmod restores the 0 saved by PushDbmod before the command ran; a second pop,
            // with nothing pushed since, must throw the host's exception.
            Dm.MdiActiveDocument.PopDbmod();
            Assert.Equal(0, host.Dbmod);
            Assert.Throws<Runtime.Exception>(() => Dm.MdiActiveDocument.PopDbmod());
            Host.CloseDocument(host);
        }

        [Fact]
        public void LockDocumentHoldsTheLockUntilDisposedAndTellsTheManager()
        {
            Host.HostDocument host = Host.OpenDocument("doc3.dwg");
            Document doc = Dm.MdiActiveDocument;
            DocumentLockModeWillChangeEventHandler will = (s, e) => m_seen.Add($"will {NameOf(e.Document)} {e.CurrentMode}>{e.NewMode} {e.GlobalCommandName}");
            DocumentLockModeChangedEventHandler changed = (s, e) => m_seen.Add($"changed {e.OldMode}>{e.CurrentMode}");
            Dm.DocumentLockModeWillChange += will;
            Dm.DocumentLockModeChanged += changed;
            // Inside the lock, LockMode(true) reports the held Write lock while LockMode() still
            // reports NotLocked; after disposal both read NotLocked.
            using (doc.LockDocument(DocumentLockMode.Write, "PLUGIN", null, false))
            {
                Assert.Equal(DocumentLockMode.Write, doc.LockMode(true));
                Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
            }
            Dm.DocumentLockModeWillChange -= will;
            Dm.DocumentLockModeChanged -= changed;
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode(true));
            // Locking raises WillChange and then Changed, but unlocking on dispose raises only
            // Changed, so three entries are expected.
            Assert.Equal(new[] { "will doc3.dwg NotLocked>Write PLUGIN", "changed NotLocked>Write", "changed Write>NotLocked" }, m_seen);
            Host.CloseDocument(host);
        }

        [Fact]
        public void CommandsAndLispRaiseTheDocumentEventsAndAnUnknownNameOnlyUnknownCommand()
        {
            Host.HostDocument host = Host.OpenDocument("doc4.dwg");
            Document doc = Dm.MdiActiveDocument;
            doc.CommandWillStart += (s, e) => m_seen.Add("start " + e.GlobalCommandName);
            doc.CommandEnded += (s, e) => m_seen.Add("ended");
            doc.CommandCancelled += (s, e) => m_seen.Add("cancelled");
            doc.CommandFailed += (s, e) => m_seen.Add("failed");
            doc.LispWillStart += (s, e) => m_seen.Add("lisp " + e.FirstLine);
            doc.LispEnded += (s, e) => m_seen.Add("lisp ended");
            doc.LispCancelled += (s, e) => m_seen.Add("lisp cancelled");
            doc.UnknownCommand += (s, e) => m_seen.Add("unknown " + e.GlobalCommandName);
            // Records the lock mode while the command runs; the expected AutoWrite is what the
            // document reports during a command.
            Host.Commands["DONE"] = () => m_seen.Add(doc.LockMode().ToString());
            Host.Commands["STOP"] = () => throw new OperationCanceledException();
            Host.Commands["BREAK"] = () => throw new InvalidOperationException();

            // Typed in lower case yet finds DONE, while CommandWillStart still carries "done" as
            // typed.
            Assert.True(Host.RunCommand("done"));
            // An OperationCanceledException raises CommandCancelled and the
            // InvalidOperationException below raises CommandFailed; both runs return false.
            Assert.False(Host.RunCommand("STOP"));
            Assert.False(Host.RunCommand("BREAK"));
            // An unregistered name raises UnknownCommand alone, with no CommandWillStart before
            // it.
            Assert.False(Host.RunCommand("NOSUCH"));
            // FirstLine carries only the text before the first newline. The unbalanced form below
            // ends in LispCancelled and a false result.
            Assert.True(Host.RunLisp("(setq a 3)\n(princ a)"));
            Assert.False(Host.RunLisp("(setq a"));

            Assert.Equal(new[] { "start done", "AutoWrite", "ended", "start STOP", "cancelled", "start BREAK", "failed", "unknown NOSUCH",
                "lisp (setq a 3)", "lisp ended", "lisp (setq a", "lisp cancelled" }, m_seen);
            Host.CloseDocument(host);
        }

        [Fact]
        public void DocumentManagerHearsDocumentsComeAndGoAndActivationChange()
        {
            DocumentCollectionEventHandler created = (s, e) => m_seen.Add("+" + NameOf(e.Document)),
                activated = (s, e) => m_seen.Add(">" + NameOf(e.Document)), toBeDestroyed = (s, e) => m_seen.Add("-" + NameOf(e.Document));
            DocumentDestroyedEventHandler destroyed = (s, e) => m_seen.Add("x" + e.FileName);
            DocumentActivationChangedEventHandler activation = (s, e) => m_seen.Add("activation " + e.NewValue);
            Dm.DocumentCreated += created; Dm.DocumentActivated += activated; Dm.DocumentToBeDestroyed += toBeDestroyed;
            Dm.DocumentDestroyed += destroyed; Dm.DocumentActivationChanged += activation;

            // Expected: opening a raises created then activated, and b likewise; closing b raises
            // to-be-destroyed, then a is activated again, and only then destroyed with the file
            // name. Turning activation off raises the change with False.
            Host.HostDocument a = Host.OpenDocument("a");
            Host.CloseDocument(Host.OpenDocument("b"));
            Host.EnableDocumentActivation(false);

            Dm.DocumentCreated -= created; Dm.DocumentActivated -= activated; Dm.DocumentToBeDestroyed -= toBeDestroyed;
            Dm.DocumentDestroyed -= destroyed; Dm.DocumentActivationChanged -= activation;
            // Activation is turned back on and a is closed after unsubscribing, so neither adds to
            // the record.
            Host.EnableDocumentActivation(true);
            Host.CloseDocument(a);
            Assert.Equal(new[] { "+a", ">a", "+b", ">b", "-b", ">a", "xb", "activation False" }, m_seen);
        }

        [Fact]
        public void StartTransactionHandsOutAnAppTransactionOfTheDocumentsManager()
        {
            Host.HostDocument host = Host.OpenDocument("doc6.dwg");
            TransactionManager tm = Dm.MdiActiveDocument.TransactionManager;
            using (DatabaseServices.Transaction tr = tm.StartTransaction())
            {
                // The document's manager hands out an AppTransaction whose manager pointer is that
                // same manager.
                Assert.IsType<AppTransaction>(tr);
                Assert.Equal(tm.UnmanagedObject, tr.TransactionManager.UnmanagedObject);
            }
            Host.CloseDocument(host);
        }

        [Fact]
        public void VetoedCloseIsAbortedWithCloseAborted()
        {
            Host.HostDocument host = Host.OpenDocument("doc7.dwg");
            Document doc = Dm.MdiActiveDocument;
            DocumentBeginCloseEventHandler veto = (s, e) => e.Veto();
            doc.BeginDocumentClose += veto;
            doc.CloseAborted += (s, e) => m_seen.Add("aborted");
            doc.CloseWillStart += (s, e) => m_seen.Add("will start");
            // The first close is vetoed: it returns false and raises CloseAborted only. With the
            // veto removed the second close succeeds and raises CloseWillStart.
            Assert.False(Host.CloseDocument(host));
            doc.BeginDocumentClose -= veto;
            Assert.True(Host.CloseDocument(host));
            Assert.Equal(new[] { "aborted", "will start" }, m_seen);
        }

        [Fact]
        public void LockConflictingWithAnotherDocumentsExclusiveLockIsVetoed()
        {
            Host.HostDocument hostA = Host.OpenDocument("lockA.dwg");
            Document a = Dm.MdiActiveDocument;
            Host.HostDocument hostB = Host.OpenDocument("lockB.dwg");
            Document b = Dm.MdiActiveDocument;
            DocumentLockModeChangeVetoedEventHandler vetoed = (s, e) => m_seen.Add($"vetoed {NameOf(e.Document)} {e.GlobalCommandName}");
            Dm.DocumentLockModeChangeVetoed += vetoed;
            // While a holds ExclusiveWrite, b's Write request is vetoed: LockDocument throws, b
            // stays unlocked, the vetoed event names b and its global command, and the echo begins
            // with the third argument.
            using (a.LockDocument(DocumentLockMode.ExclusiveWrite, "EXCL", null, false))
            {
                Assert.Throws<Runtime.Exception>(() => b.LockDocument(DocumentLockMode.Write, "OTHER", "other", true));
                Assert.Equal(DocumentLockMode.NotLocked, b.LockMode(true));
            }
            // Once a's lock is released the default lock on b succeeds, and the single expected
            // entry shows it raised no veto.
            b.LockDocument().Dispose();
            Dm.DocumentLockModeChangeVetoed -= vetoed;
            Assert.Equal(new[] { "vetoed lockB.dwg OTHER" }, m_seen);
            Assert.Contains("other: the drawing is locked by another document.", Echo.ToString());
            Host.CloseDocument(hostA);
            Host.CloseDocument(hostB);
        }

        [Fact]
        public void RemovedHandlerIsNotRaisedAndTheReactorLeavesTheHost()
        {
            Host.HostDocument host = Host.OpenDocument("doc10.dwg");
            Document doc = Dm.MdiActiveDocument;
            Host.Commands["TOUCH"] = () => { };
            CommandEventHandler handler = (s, e) => m_seen.Add("raised");
            doc.CommandEnded += handler;
            doc.CommandWillStart += handler;
            // The second removal finds nothing and must not disturb CommandWillStart, whose
            // subscription keeps exactly one reactor registered.
            doc.CommandEnded -= handler;
            doc.CommandEnded -= handler;
            Assert.Single(host.DocumentReactors);
            doc.CommandWillStart -= handler;
            Host.RunCommand("TOUCH");
            Assert.Empty(m_seen);
            // With the last handler gone, the command raises nothing and the host holds no
            // document reactor.
            Assert.Empty(host.DocumentReactors);
            Host.CloseDocument(host);
        }
    }
}
