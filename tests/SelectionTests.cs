/*
 * Tests the Editor's entity and selection prompts on a drawing of three host lines. Drawing opens
 * sel.dwg and adds the lines, and Ids maps line numbers to their ObjectIds. A typed answer that is
 * a line's number picks that line, W and C followed by two corners add a window or crossing
 * window, R switches to removing, and an empty line ends a selection prompt. The tests cover the
 * window, crossing, polygon and fence selections; the keyword, unknown-input and duplicate rules;
 * the implied selection; and the order of the selection and entity events.
 */
using System.Collections.Generic;
using System.Linq;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class SelectionTests : HostTest
    {
        /// <summary>
        /// Holds the lines in the order they were added, so index n - 1 is line n; each call to
        /// Drawing fills it again.
        /// </summary>
        private Host.HostEntity[] m_lines;

        /// <summary>A drawing of three lines: 1 inside (1..3), 2 across the edge x = 5, 3 far away.</summary>
        private Editor Drawing()
        {
            // The lines must be added to the document just opened, since the Editor returned below
            // is the one for the active document.
            Host.HostDocument doc = Host.OpenDocument("sel.dwg");
            m_lines = new[]
            {
                Host.AddLine(doc, new Point3d(1, 1, 0), new Point3d(3, 3, 0)),
                Host.AddLine(doc, new Point3d(4, 1, 0), new Point3d(8, 1, 0)),
                Host.AddLine(doc, new Point3d(20, 20, 0), new Point3d(30, 20, 0)),
            };
            return Application.DocumentManager.MdiActiveDocument.Editor;
        }

        private static Point3d P(double x, double y) => new Point3d(x, y, 0);
        /// <summary>
        /// Numbers start at 1 and order is kept: Ids(3, 1) gives the third line's id and then the
        /// first's.
        /// </summary>
        private ObjectId[] Ids(params int[] numbers) => numbers.Select(n => m_lines[n - 1].Id).ToArray();

        [Fact]
        public void GetEntityPicksTheTypedEntityAtItsMidpoint()
        {
            Editor ed = Drawing();
            Answer("2", "3");
            PromptEntityResult r = ed.GetEntity("Select a line: ");
            PromptNestedEntityResult n = ed.GetNestedEntity("Select a nested line: ");

            Assert.Equal(PromptStatus.OK, r.Status);
            Assert.Equal(m_lines[1].Id, r.ObjectId);
            Assert.Equal(P(6, 1), r.PickedPoint);
            Assert.Equal(m_lines[2].Id, n.ObjectId);
        }

        [Fact]
        public void GetSelectionAddsNumbersAndWindowsUntilAnEmptyLine()
        {
            Editor ed = Drawing();
            Answer("3", "W", "0,0", "5,5", "");
            PromptSelectionResult r = ed.GetSelection();

            Assert.Equal(PromptStatus.OK, r.Status);
            Assert.Equal(Ids(3, 1), r.Value.GetObjectIds());
        }

        [Fact]
        public void WindowTakesBothEndsInsideAndCrossingAlsoTheLineOverTheEdge()
        {
            Editor ed = Drawing();
            Assert.Equal(Ids(1), ed.SelectWindow(P(0, 0), P(5, 5)).Value.GetObjectIds());
            Assert.Equal(Ids(1, 2), ed.SelectCrossingWindow(P(0, 0), P(5, 5)).Value.GetObjectIds());
        }

        [Fact]
        public void PolygonsAndFenceSelectByTheirOutline()
        {
            Editor ed = Drawing();
            var triangle = new Point3dCollection(new[] { P(0, 0), P(10, 0), P(0, 10) });
            var fence = new Point3dCollection(new[] { P(6, 0), P(6, 5), P(25, 25) });

            Assert.Equal(Ids(1, 2), ed.SelectWindowPolygon(triangle).Value.GetObjectIds());
            Assert.Equal(Ids(2, 3), ed.SelectFence(fence).Value.GetObjectIds());
            triangle[1] = P(6, 0);
            Assert.Equal(Ids(1), ed.SelectWindowPolygon(triangle).Value.GetObjectIds());
            Assert.Equal(Ids(1, 2), ed.SelectCrossingPolygon(triangle).Value.GetObjectIds());
        }

        [Fact]
        public void KeywordInputAddsTheObjectsOfItsHandler()
        {
            Editor ed = Drawing();
            var opts = new PromptSelectionOptions { MessageForAdding = "Pick or [Far]: " };
            opts.SetKeywords("[Far]", "Far");
            string typed = null;
            SelectionTextInputEventHandler once = null;
            once = (s, e) => { typed = e.Input; e.AddObjects(Ids(3)); opts.KeywordInput -= once; };
            opts.KeywordInput += once;
            Answer("far", "far", "1", "");
            PromptSelectionResult r = ed.GetSelection(opts);

            Assert.Equal("Far", typed);
            Assert.Equal(Ids(3, 1), r.Value.GetObjectIds());
        }

        [Fact]
        public void UnknownInputShowsItsErrorAndAnEmptySelectionIsAnError()
        {
            Editor ed = Drawing();
            var opts = new PromptSelectionOptions();
            SelectionTextInputEventHandler once = null;
            // Only the first unknown input, zz, reaches the handler and shows its message. With
            // nothing picked, the prompt ends with Error, and so does a window over empty space.
            once = (s, e) => { e.SetErrorMessage("No such thing: " + e.Input); opts.UnknownInput -= once; };
            opts.UnknownInput += once;
            Answer("zz", "yy", "");
            PromptSelectionResult r = ed.GetSelection(opts);

            Assert.Contains("No such thing: zz", Echo.ToString());
            Assert.Equal(PromptStatus.Error, r.Status);
            Assert.Equal(PromptStatus.Error, ed.SelectWindow(P(40, 40), P(50, 50)).Status);
        }

        [Fact]
        public void SingleOnlyEndsAfterThePickAndDuplicatesNeedAllowDuplicates()
        {
            Editor ed = Drawing();
            Answer("2", "3");
            // SingleOnly ends after one pick, so 3 is never read; the next Answer replaces the
            // queued input anyway.
            Assert.Equal(Ids(2), ed.GetSelection(new PromptSelectionOptions { SingleOnly = true }).Value.GetObjectIds());
            Answer("1", "1", "");
            Assert.Equal(Ids(1), ed.GetSelection().Value.GetObjectIds());
            Answer("1", "1", "");
            Assert.Equal(Ids(1, 1), ed.GetSelection(new PromptSelectionOptions { AllowDuplicates = true }).Value.GetObjectIds());
        }

        [Fact]
        public void BothSetKindsEnumerateTheirObjectsAgainAndAgain()
        {
            Editor ed = Drawing();
            SelectionSet full = SelectionSet.FromObjectIds(Ids(1, 2));
            var seen = new List<ObjectId>();
            foreach (SelectedObject o in full)
                seen.Add(o.ObjectId);
            foreach (SelectedObject o in full)
                seen.Add(o.ObjectId);
            Assert.Equal(Ids(1, 2, 1, 2), seen);

            var added = new List<ObjectId>();
            SelectionAddedEventHandler h = (s, e) => { foreach (SelectedObject o in e.AddedObjects) added.Add(o.ObjectId); };
            ed.SelectionAdded += h;
            ed.SelectCrossingWindow(P(0, 0), P(5, 5));
            ed.SelectionAdded -= h;
            Assert.Equal(Ids(1, 2), added);
        }

        [Fact]
        public void SetImpliedSelectionSetsTheDocumentsPickfirstSet()
        {
            Editor ed = Drawing();
            ed.SetImpliedSelection(Ids(2, 3));
            // The host's pickfirst set must hold the host entities for the given ids, in the same
            // order.
            Assert.Equal(new[] { m_lines[1], m_lines[2] }, Host.ActiveDocument.PickFirst);
        }

        [Fact]
        public void SelectionPromptRaisesItsEventsThroughTheReactor()
        {
            Editor ed = Drawing();
            var log = new List<string>();
            PromptSelectionOptionsEventHandler prompting = (s, e) => log.Add("prompting " + e.Options.MessageForAdding);
            SelectionAddedEventHandler added = (s, e) => log.Add("added " + e.AddedObjects.Count + " " + e.AddedObjects[0].ObjectId + " to " + e.Selection.Count);
            SelectionRemovedEventHandler removed = (s, e) => log.Add("removed " + e.RemovedObjects.Count);
            PromptForSelectionEndingEventHandler ending = (s, e) => log.Add("ending " + e.Selection.Count);
            PromptSelectionResultEventHandler prompted = (s, e) => log.Add("prompted " + e.Result.Status);
            ed.PromptingForSelection += prompting;
            ed.SelectionAdded += added;
            ed.SelectionRemoved += removed;
            ed.PromptForSelectionEnding += ending;
            ed.PromptedForSelection += prompted;
            Answer("1", "C", "0,0", "5,5", "R", "1", "");
            PromptSelectionResult r = ed.GetSelection(new PromptSelectionOptions { MessageForAdding = "Objects: " });
            ed.PromptingForSelection -= prompting;
            ed.SelectionAdded -= added;
            ed.SelectionRemoved -= removed;
            ed.PromptForSelectionEnding -= ending;
            ed.PromptedForSelection -= prompted;

            Assert.Equal(Ids(2), r.Value.GetObjectIds());
            // e.Selection counts the set before each addition, so it is 0 for the first addition
            // and 1 for the second.
            Assert.Equal(new[] { "prompting Objects: ", "added 1 " + Ids(1)[0] + " to 0", "added 1 " + Ids(2)[0] + " to 1", "removed 1", "ending 1", "prompted OK" }, log);
            Answer("1", "");
            ed.GetSelection();
            // With every handler removed, a further prompt leaves the log at six entries.
            Assert.Equal(6, log.Count);
        }

        [Fact]
        public void EntityPromptsRaiseTheirEventsAndRollover()
        {
            Editor ed = Drawing();
            var log = new List<string>();
            PromptEntityOptionsEventHandler prompting = (s, e) => log.Add("prompting " + e.Options.Message);
            RolloverEventHandler rollover = (s, e) => log.Add("rollover " + e.Picked.GetObjectIds()[0]);
            PromptForEntityEndingEventHandler ending = (s, e) => log.Add("ending " + e.Result.ObjectId);
            PromptEntityResultEventHandler prompted = (s, e) => log.Add("prompted " + e.Result.Status);
            PromptNestedEntityResultEventHandler nested = (s, e) => log.Add("nested " + e.Result.StringResult);
            ed.PromptingForEntity += prompting;
            ed.Rollover += rollover;
            ed.PromptForEntityEnding += ending;
            ed.PromptedForEntity += prompted;
            ed.PromptedForNestedEntity += nested;
            var opts = new PromptNestedEntityOptions("Nested: ");
            opts.Keywords.Add("Undo", "Undo", "Undo", true, true);
            Answer("3", "undo");
            ed.GetEntity("Line: ");
            PromptNestedEntityResult n = ed.GetNestedEntity(opts);
            ed.PromptingForEntity -= prompting;
            ed.Rollover -= rollover;
            ed.PromptForEntityEnding -= ending;
            ed.PromptedForEntity -= prompted;
            ed.PromptedForNestedEntity -= nested;

            Assert.Equal(new[] { "prompting Line: ", "rollover (3)", "ending (3)", "prompted OK", "nested Undo" }, log);
            Assert.Equal(PromptStatus.Keyword, n.Status);
        }
    }
}
