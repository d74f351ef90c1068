/*
 * Checks the Editor's file-name prompts, model/paper space switching, current view, display
 * counters, viewport lookup, command version and quiescent-state events. Each test opens a host
 * document, takes the Editor of the active document, queues any command-line answers through
 * Answer, then checks the prompt result or the state the host records on its active document.
 */
using System;
using System.Drawing;
using System.IO;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class FileAndViewTests : HostTest
    {
        /// <summary>
        /// The document must be opened first, because the Editor is taken from whichever document
        /// is active afterwards.
        /// </summary>
        private static Editor OpenEditor()
        {
            Host.OpenDocument("a.dwg");
            return Application.DocumentManager.MdiActiveDocument.Editor;
        }

        [Fact]
        public void FileNameForOpenTakesExistingFile()
        {
            Editor ed = OpenEditor();
            // GetTempFileName creates an empty file on disk, which is what lets the open prompt
            // accept this path.
            string path = Path.GetTempFileName();
            Answer(path);
            PromptFileNameResult r = ed.GetFileNameForOpen("Open: ");
            Assert.Equal(PromptStatus.OK, r.Status);
            Assert.Equal(path, r.StringResult);
            File.Delete(path);
        }

        [Fact]
        public void FileNameForOpenRefusesMissingFile()
        {
            Editor ed = OpenEditor();
            // A fresh GUID name in the temp folder gives a path that does not exist, so the open
            // prompt returns Error.
            Answer(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dwg"));
            Assert.Equal(PromptStatus.Error, ed.GetFileNameForOpen("Open: ").Status);
        }

        [Fact]
        public void FileNameForSaveTakesAnyName()
        {
            Editor ed = OpenEditor();
            Answer("new.dwg");
            // Unlike the open prompt, the save prompt takes a name with no file behind it.
            Assert.Equal("new.dwg", ed.GetFileNameForSave(new PromptSaveFileOptions("Save as: ")).StringResult);
        }

        [Fact]
        public void SwitchesSpace()
        {
            Editor ed = OpenEditor();
            ed.SwitchToPaperSpace();
            Assert.True(Host.ActiveDocument.PaperSpace);
            ed.SwitchToModelSpace();
            Assert.False(Host.ActiveDocument.PaperSpace);
        }

        [Fact]
        public void SetCurrentViewKeepsRecord()
        {
            Editor ed = OpenEditor();
            ViewTableRecord view = new ViewTableRecord();
            ed.SetCurrentView(view);
            // Assert.Same checks identity: the current view must be the very record the host keeps
            // for the view's unmanaged object.
            Assert.Same(Host.Get<Host.ViewRecord>(view.UnmanagedObject), Host.ActiveDocument.CurrentView);
        }

        [Fact]
        public void RegenRedrawAndUpdateDisplayAreCounted()
        {
            Editor ed = OpenEditor();
            ed.Regen();
            ed.UpdateScreen();
            Application.UpdateScreen();
            Host.HostDocument doc = Host.ActiveDocument;
            // One call of each kind leaves each of the three counters at exactly 1.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { doc.Regens, doc.Redraws, doc.DisplayUpdates });
        }

        [Fact]
        public void ViewportNumberOfScreenPoint()
        {
            Editor ed = OpenEditor();
            Host.ActiveDocument.Viewports.Add(new Rectangle(0, 0, 100, 100));
            Host.ActiveDocument.Viewports.Add(new Rectangle(100, 0, 100, 100));
            // The point (150,50) lies in the second rectangle, x 100 to 200, and gives 2; the
            // point (300,300) lies in neither and gives 0.
            Assert.Equal(2, ed.GetViewportNumber(new Point(150, 50)));
            Assert.Equal(0, ed.GetViewportNumber(new Point(300, 300)));
        }

        [Fact]
        public void CommandVersionIsSetAndRead()
        {
            Editor ed = OpenEditor();
            // On a fresh document InitCommandVersion returns 1, and GetCommandVersion then reads
            // back the 2 just set.
            Assert.Equal(1, ed.InitCommandVersion(2));
            Assert.Equal(2, ed.GetCommandVersion());
        }

        [Fact]
        public void QuiescentStateFollowsCommands()
        {
            Editor ed = OpenEditor();
            string seen = "";
            ed.LeavingQuiescentState += (s, e) => seen += "leaving ";
            ed.EnteringQuiescentState += (s, e) => seen += "entering";
            // A command from begin to end must fire leaving on begin and entering on end, so the
            // log reads in that order.
            Host.BeginCommand(Host.ActiveDocument, "LINE");
            Host.EndCommand(Host.ActiveDocument, "LINE");
            Assert.Equal("leaving entering", seen);
        }
    }
}
