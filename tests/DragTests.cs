using System;
using System.Collections.Generic;
using NordaRia.ApplicationServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class DragTests : HostTest
    {
        private sealed class PointJig : DrawJig
        {
            public readonly List<Point3d> Seen = new List<Point3d>();
            public int Updates, Draws;
            /// <summary>
            /// Defaults to OK; tests replace it to return NoChange or Cancel.
            /// </summary>
            public Func<Point3d, SamplerStatus> Answer = p => SamplerStatus.OK;
            /// <summary>
            /// The point is recorded before Answer runs, so inside Answer the current point is
            /// already the last entry.
            /// </summary>
            protected override SamplerStatus Sampler(Point3d current) { Seen.Add(current); return Answer(current); }
            protected override bool Update() { Updates++; return true; }
            /// <summary>
            /// Returns false when no ViewportDraw is passed.
            /// </summary>
            protected override bool WorldDraw(ViewportDraw draw) { Draws++; return draw != null; }
        }

        private static Editor OpenEditor(out Host.HostEntity line)
        {
            var doc = Host.OpenDocument("drag.dwg");
            line = Host.AddLine(doc, new Point3d(0, 0, 0), new Point3d(1, 0, 0));
            return Application.DocumentManager.MdiActiveDocument.Editor;
        }

        [Fact]
        public void DragMovesSelectionByCallback()
        {
            var ed = OpenEditor(out var line);
            var events = new List<string>();
            ed.Dragging += (s, e) => events.Add("start " + e.Prompt);
            ed.DraggingEnded += (s, e) => events.Add("end " + e.Status + " " + e.PickPoint);
            bool dragging = false;
            // Typed 2,3 then an empty entry, which ends the drag with the last point, as the
            // asserted (2,3,0) shows.
            Answer("2,3", "");
            var res = ed.Drag(SelectionSet.FromObjectIds(new[] { line.Id }), "Move to: ", (Point3d p, ref Matrix3d xf) =>
            {
                dragging = ed.IsDragging;
                xf = Matrix3d.Displacement(Point3d.Origin, p);
                return SamplerStatus.OK;
            });
            Assert.Equal(PromptStatus.OK, res.Status);
            Assert.Equal(new Point3d(2, 3, 0), res.Value);
            // The displacement from the origin to (2,3,0) moves the line's end (1,0,0) to (3,3,0)
            // in the first drag image.
            Assert.Equal(new Point3d(3, 3, 0), Host.DragImages[0][1]);
            // Captured inside the callback, so IsDragging is true during the drag and false after
            // it.
            Assert.True(dragging);
            Assert.False(ed.IsDragging);
            Assert.Equal(new[] { "start Move to: ", "end OK (2,3,0)" }, events);
        }

        [Fact]
        public void JigSamplerSeesEveryTypedPoint()
        {
            var ed = OpenEditor(out _);
            var jig = new PointJig { Message = "Place: " };
            Answer("1,1", "2,2,5", "3,3", "");
            Assert.Equal(PromptStatus.OK, ed.Drag(jig).Status);
            Assert.Equal(new[] { new Point3d(1, 1, 0), new Point3d(2, 2, 5), new Point3d(3, 3, 0) }, jig.Seen);
            // Each of the three points returns OK, so each causes one Update and one WorldDraw.
            Assert.Equal(3, jig.Updates);
            Assert.Equal(3, jig.Draws);
        }

        [Fact]
        public void FilterRefusesPoint()
        {
            var ed = OpenEditor(out _);
            // Setting Retry for a point with negative X rejects -1,0, so the prompt is echoed a
            // second time and 4,5 is taken.
            PointFilterEventHandler refuseNegative = (s, e) => e.Result.Retry = e.Context.ComputedPoint.X < 0;
            ed.PointFilter += refuseNegative;
            Answer("-1,0", "4,5");
            var res = ed.GetPoint("Point: ");
            ed.PointFilter -= refuseNegative;
            Assert.Equal(new Point3d(4, 5, 0), res.Value);
            Assert.Equal(2, Echo.ToString().Split(new[] { "Point: " }, StringSplitOptions.None).Length - 1);
            // Removing the last filter handler clears the host document's filter pointer.
            Assert.Equal(IntPtr.Zero, Host.ActiveDocument.PointFilter);
        }

        [Fact]
        public void MonitorSeesDocument()
        {
            var ed = OpenEditor(out _);
            Document seen = null;
            object sender = null;
            PointHistoryBits history = 0;
            PointMonitorEventHandler watch = (s, e) => { sender = s; seen = e.Context.Document; history = e.Context.History; };
            ed.PointMonitor += watch;
            Answer("7,8", "");
            ed.Drag(new PointJig());
            ed.PointMonitor -= watch;
            Assert.Same(ed.Document, seen);
            Assert.Same(ed, sender);
            // A point typed through Answer is reported with the FromKeyboard history bit, and the
            // sender is the editor itself.
            Assert.Equal(PointHistoryBits.FromKeyboard, history);
        }

        [Fact]
        public void CancelDuringDrag()
        {
            var ed = OpenEditor(out var line);
            PromptStatus ended = PromptStatus.OK;
            ed.DraggingEnded += (s, e) => ended = e.Status;
            // *Cancel* after one point ends the drag with Cancel, which DraggingEnded also
            // receives.
            Answer("1,1", "*Cancel*");
            var res = ed.Drag(new PromptDragOptions(SelectionSet.FromObjectIds(new[] { line.Id }), "Move: ", (Point3d p, ref Matrix3d xf) => SamplerStatus.OK));
            Assert.Equal(PromptStatus.Cancel, res.Status);
            Assert.Equal(PromptStatus.Cancel, ended);
            Assert.False(ed.IsDragging);
        }

        [Fact]
        public void NoChangeSkipsUpdate()
        {
            var ed = OpenEditor(out _);
            var jig = new PointJig();
            // Seen[Count - 2] is the previous point, since Sampler has already added the current
            // one. Trace: 1,1 is new (OK, update 1); the repeated 1,1 gives NoChange (no update);
            // 2,2 differs (OK, update 2).
            jig.Answer = p => jig.Seen.Count > 1 && jig.Seen[jig.Seen.Count - 2].Equals(p) ? SamplerStatus.NoChange : SamplerStatus.OK;
            Answer("1,1", "1,1", "2,2", "");
            ed.Drag(jig);
            Assert.Equal(3, jig.Seen.Count);
            Assert.Equal(2, jig.Updates);
        }

        [Fact]
        public void JigHandleFreedAfterDrag()
        {
            var ed = OpenEditor(out _);
            // Counts the host's live native blocks so any left behind by the jig's drag shows up
            // as a difference.
            int blocks = Host.LiveBlocks;
            WeakReference weak = null;
            // Running the jig on a thread that has ended, in a method kept out of line, leaves no
            // stack slot here referring to it; the loop then collects up to ten times until the
            // weak reference dies.
            var t = new System.Threading.Thread(() => weak = RunCancelledJig(ed));
            t.Start();
            t.Join();
            for (int i = 0; i < 10 && weak.IsAlive; i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            Assert.Equal(blocks, Host.LiveBlocks);
            Assert.False(weak.IsAlive);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static WeakReference RunCancelledJig(Editor ed)
        {
            // 1,1 passes, while 2,2 has X above 1 and cancels, so the drag stops after two samples
            // and 3,3 is never sampled.
            var jig = new PointJig { Answer = p => p.X > 1 ? SamplerStatus.Cancel : SamplerStatus.OK };
            Answer("1,1", "2,2", "3,3");
            Assert.Equal(PromptStatus.Cancel, ed.Drag(jig).Status);
            Assert.Equal(2, jig.Seen.Count);
            return new WeakReference(jig);
        }
    }
}
