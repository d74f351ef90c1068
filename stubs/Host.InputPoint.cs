// Host stand-in: the host's input point manager. A document holds one point filter and one point
// monitor that this module registers; for each point that a prompt or a drag takes, the host
// fills an input point (the point, how it was entered, the object snap modes, tooltip, document,
// drawing context) and a filter result, calls the filter, reads its Retry back, then calls the
// monitor.
using System;
using NordaRia.Geometry;

internal static partial class Host
{
    public sealed partial class HostDocument
    {
        /// <summary>The point filter and point monitor registered for this document (native pointers).</summary>
        public IntPtr PointFilter, PointMonitor;
    }

    /// <summary>The running object snap modes (bits of ObjectSnapMasks); none unless set.</summary>
    public static int ObjectSnapMode;

    internal sealed class InputPoint
    {
        public HostDocument Document;
        public Point3d Point;
        public int History;
        public IntPtr ToolTip, DrawContext;
    }

    internal sealed class FilterResult
    {
        public bool Retry, DisplayObjectSnapGlyph;
        public IntPtr ToolTip;
    }

    static partial void InputPointTaken(HostDocument doc, ref Point3d point, ref bool retry)
    {
        if (doc.PointFilter == IntPtr.Zero && doc.PointMonitor == IntPtr.Zero)
            return;
        unsafe
        {
            // A typed point comes from the keyboard; nothing snapped, so no tooltip and no glyph.
            var input = new InputPoint { Document = doc, Point = point, History = (int)NordaRia.EditorInput.PointHistoryBits.FromKeyboard };
            input.ToolTip = (IntPtr)NewString("");
            input.DrawContext = New(new NordaRia.GraphicsInterface.ViewportDraw.State());
            var result = new FilterResult { ToolTip = input.ToolTip };
            IntPtr inputPtr = New(input), resultPtr = New(result), monitorPtr = New(new object());
            try
            {
                if (doc.PointFilter != IntPtr.Zero)
                    Module1.ProcessInputPointFilter((NordaRia.EditorInput.GcMgPointFilter*)doc.PointFilter, (GcEdInputPoint*)inputPtr, (GcEdInputPointFilterResult*)resultPtr);
                retry = result.Retry;
                if (!retry && doc.PointMonitor != IntPtr.Zero)
                    Module1.ProcessInputPointMonitor((NordaRia.EditorInput.GcMgPointMonitor*)doc.PointMonitor, (GcEdInputPoint*)inputPtr, (GcEdInputPointMonitorResult*)monitorPtr);
            }
            finally
            {
                Free(inputPtr);
                Free(resultPtr);
                Free(monitorPtr);
                Free(input.ToolTip);
                Free(input.DrawContext);
            }
        }
    }
}

internal static partial class NativeMethods
{
    internal static unsafe void gcedRegisterPointFilter(NordaRia.EditorInput.GcMgPointFilter* filter, GcApDocument* doc) => Host.DocumentOf((IntPtr)doc).PointFilter = (IntPtr)filter;
    internal static unsafe void gcedRevokePointFilter(NordaRia.EditorInput.GcMgPointFilter* filter, GcApDocument* doc) => Host.DocumentOf((IntPtr)doc).PointFilter = IntPtr.Zero;
    internal static unsafe void gcedAddPointMonitor(NordaRia.EditorInput.GcMgPointMonitor* monitor, GcApDocument* doc) => Host.DocumentOf((IntPtr)doc).PointMonitor = (IntPtr)monitor;
    internal static unsafe void gcedRemovePointMonitor(NordaRia.EditorInput.GcMgPointMonitor* monitor, GcApDocument* doc) => Host.DocumentOf((IntPtr)doc).PointMonitor = IntPtr.Zero;

    private static unsafe Host.InputPoint Input(GcEdInputPoint* p) => Host.Get<Host.InputPoint>(p);
    internal static unsafe OdGePoint3d GetInputPointComputedPoint(GcEdInputPoint* p)
    {
        Point3d point = Input(p).Point;
        return new OdGePoint3d { x = point.X, y = point.Y, z = point.Z };
    }
    internal static unsafe bool IsInputPointComputed(GcEdInputPoint* p) => Input(p) != null;
    internal static unsafe int GetInputPointHistory(GcEdInputPoint* p) => Input(p).History;
    internal static unsafe int GetInputPointObjectSnapMask(GcEdInputPoint* p) => Host.ObjectSnapMode;
    // The command line takes no object snap override for one point.
    internal static unsafe int GetInputPointObjectSnapOverrides(GcEdInputPoint* p) => 0;
    internal static unsafe char* GetInputPointToolTipText(GcEdInputPoint* p) => (char*)Input(p).ToolTip;
    internal static unsafe void* GetInputPointDrawContext(GcEdInputPoint* p) => (void*)Input(p).DrawContext;
    internal static unsafe GcApDocument* GetInputPointDocument(GcEdInputPoint* p) => (GcApDocument*)Input(p).Document.Pointer;

    private static unsafe Host.FilterResult Result(GcEdInputPointFilterResult* p) => Host.Get<Host.FilterResult>(p);
    internal static unsafe char* GetFilterResultToolTipText(GcEdInputPointFilterResult* p) => (char*)Result(p).ToolTip;
    internal static unsafe bool GetFilterResultDisplayObjectSnapGlyph(GcEdInputPointFilterResult* p) => Result(p).DisplayObjectSnapGlyph;
    internal static unsafe void SetFilterResultDisplayObjectSnapGlyph(GcEdInputPointFilterResult* p, bool value) => Result(p).DisplayObjectSnapGlyph = value;
    internal static unsafe bool GetFilterResultRetry(GcEdInputPointFilterResult* p) => Result(p).Retry;
    internal static unsafe void SetFilterResultRetry(GcEdInputPointFilterResult* p, bool value) => Result(p).Retry = value;
}
