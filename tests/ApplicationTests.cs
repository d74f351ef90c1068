using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NordaRia.ApplicationServices;
using NordaRia.Geometry;
using Xunit;
using Application = NordaRia.ApplicationServices.Application;

namespace NordaRia.Tests
{
    public sealed class ApplicationTests : HostTest
    {
        /// <summary>
        /// xUnit builds a fresh instance for each test, so every test starts with an empty record.
        /// </summary>
        private readonly List<string> m_seen = new List<string>();

        [Fact]
        public void HostActionsRaiseTheApplicationEvents()
        {
            var page = new Control();
            SystemVariableChangingEventHandler changing = (s, e) => m_seen.Add("changing " + e.Name);
            // Reads the host's variable inside the handler, so the expected "changed OSMODE=3"
            // shows the new value is already stored when Changed is raised.
            SystemVariableChangedEventHandler changed = (s, e) => m_seen.Add("changed " + e.Name + "=" + Host.Variables[e.Name]);
            BeginDoubleClickEventHandler click = (s, e) => m_seen.Add("click " + e.Location);
            // One handler serves all three dialog events, so each dialog must list exactly this
            // one tab, paired with the page's window handle.
            TabbedDialogEventHandler tab = (s, e) => e.AddTab("Mine", page);
            EventHandler idle = (s, e) => m_seen.Add("idle");
            // Records nothing; its effect shows only through SendMessage's result, which is
            // handled for 0x100 and not for 0x101.
            PreTranslateMessageEventHandler message = (s, e) => e.Handled = e.Message.Msg == 0x100;
            Application.SystemVariableChanging += changing; Application.SystemVariableChanged += changed;
            Application.BeginDoubleClick += click; Application.Idle += idle; Application.PreTranslateMessage += message;
            Application.DisplayingOptionDialog += tab; Application.DisplayingDraftingSettingsDialog += tab;
            Application.DisplayingCustomizeDialog += tab;

            Host.SetVariable("OSMODE", 3);
            Host.DoubleClick(new Point3d(1, 2, 0));
            Host.Idle();
            Assert.True(Host.SendMessage(0x100, IntPtr.Zero, IntPtr.Zero));
            Assert.False(Host.SendMessage(0x101, IntPtr.Zero, IntPtr.Zero));
            // Reading page.Handle creates the control's window if needed, so the expected tuple
            // compares against a real handle.
            foreach (var dialog in new[] { Host.OpenOptionsDialog(), Host.OpenDraftingSettingsDialog(), Host.OpenCustomizeDialog() })
                Assert.Equal(("Mine", page.Handle), Assert.Single(dialog));

            Application.SystemVariableChanging -= changing; Application.SystemVariableChanged -= changed;
            Application.BeginDoubleClick -= click; Application.Idle -= idle; Application.PreTranslateMessage -= message;
            Application.DisplayingOptionDialog -= tab; Application.DisplayingDraftingSettingsDialog -= tab;
            Application.DisplayingCustomizeDialog -= tab;
            // The message and tab handlers add no entries, so exactly four entries are expected,
            // in raise order.
            Assert.Equal(new[] { "changing OSMODE", "changed OSMODE=3", "click (1,2,0)", "idle" }, m_seen);
            // With every handler removed, the host must hold no application reactor, so each
            // unsubscribe has to detach.
            Assert.Empty(Host.ApplicationReactors);
        }

        [Fact]
        public void ModelessDialogShowsOwnedByTheHostsMainWindow()
        {
            var modeless = new Form();
            Application.ShowModelessDialog(Host.MainWindow, modeless, true);
            Assert.True(modeless.Visible);
            Assert.Equal(Host.MainWindow, modeless.Owner.Handle);
            modeless.Close();
        }

        [Fact]
        public void CustomizationModeRaisesBeginOnEnterAndEndOnLeave()
        {
            EventHandler begin = (s, e) => m_seen.Add("begin"), end = (s, e) => m_seen.Add("end");
            Application.BeginCustomizationMode += begin; Application.EndCustomizationMode += end;
            // These remove handlers that were never added to those events; the expected record
            // shows such removals leave the registered handlers in place.
            Application.BeginCustomizationMode -= end; Application.EndCustomizationMode -= begin;
            Host.SetCustomizationMode(true);
            Host.SetCustomizationMode(false);
            Application.BeginCustomizationMode -= begin; Application.EndCustomizationMode -= end;
            Assert.Equal(new[] { "begin", "end" }, m_seen);
        }

        [Fact]
        public void ModalDialogClosedByATimerIsOwnedByTheMainWindowAndBetweenEnterAndLeaveModal()
        {
            EventHandler enter = (s, e) => m_seen.Add("enter"), leave = (s, e) => m_seen.Add("leave");
            Application.EnterModal += enter; Application.LeaveModal += leave;
            var modal = new Form();
            // A Windows Forms timer ticks through the message loop that runs while the modal
            // dialog is up, and stopping it first makes it fire once. Closing the form without
            // setting a result yields Cancel.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => { timer.Stop(); m_seen.Add("shown"); modal.Close(); };
            timer.Start();
            Assert.Equal(DialogResult.Cancel, Application.ShowModalDialog(Host.MainWindow, modal));
            Application.EnterModal -= enter; Application.LeaveModal -= leave;
            Assert.Equal(Host.MainWindow, modal.Owner.Handle);
            // "shown" lies between "enter" and "leave", so EnterModal is raised before the dialog
            // runs and LeaveModal after it closes.
            Assert.Equal(new[] { "enter", "shown", "leave" }, m_seen);
        }

        [Fact]
        public void QuitIsAbortedWhenADocumentsCloseIsVetoed()
        {
            Host.HostDocument host = Host.OpenDocument("keep.dwg");
            Document doc = Application.DocumentManager.MdiActiveDocument;
            DocumentBeginCloseEventHandler veto = (s, e) => e.Veto();
            EventHandler begin = (s, e) => m_seen.Add("begin"), willStart = (s, e) => m_seen.Add("will start"), aborted = (s, e) => m_seen.Add("aborted");
            doc.BeginDocumentClose += veto;
            Application.BeginQuit += begin; Application.QuitWillStart += willStart; Application.QuitAborted += aborted;
            // The veto on the open document aborts the quit: Quit returns false after BeginQuit
            // and QuitWillStart, and QuitAborted follows.
            Assert.False(Host.Quit());
            Application.BeginQuit -= begin; Application.QuitWillStart -= willStart; Application.QuitAborted -= aborted;
            doc.BeginDocumentClose -= veto;
            Assert.Equal(new[] { "begin", "will start", "aborted" }, m_seen);
            Assert.Contains(host, Host.Documents);
            // The veto handler is removed by now, so this close is not vetoed.
            Host.CloseDocument(host);
        }
    }
}
