// Host stand-in: the host's plot engine: its plot reactor manager (the reactors that modules add)
// and a plot run of a document's layouts, one page each, to a device or a file, which notifies
// every added reactor through the module's Module1.Raise* functions.
using System;
using System.Collections.Generic;
using NordaRia.PlottingServices;

internal partial struct GcPlPlotReactorMgr { }

internal partial struct GcPlPlotReactor
{
    internal enum PlotType { kPlot = 0, kPreview = 1, kBackgroundPackaging = 2, kBackgroundPlot = 3 }
}

internal partial struct GcPlPlotProgress
{
    internal enum PlotCancelStatus { kPlotContinue = 0, kPlotCanceledByCaller = 1, kPlotCanceledByCancelAllButton = 2 }
    internal enum SheetCancelStatus { kSheetContinue = 0, kSheetCanceledByCancelButton = 1, kSheetCanceledByCancelAllButton = 2, kSheetCanceledByCaller = 3 }
}

internal static partial class NativeMethods
{
    internal static unsafe GcPlPlotReactorMgr* gcplPlotReactorMgrPtr() => (GcPlPlotReactorMgr*)Host.PlotReactorManager;

    internal static unsafe void AddPlotReactor(GcPlPlotReactorMgr* manager, GcPlPlotReactor* reactor)
        => Host.Get<List<IntPtr>>(manager).Add(new IntPtr(reactor));

    /// <summary>The manager drops its reference: the reactor is released with the module's allocator.</summary>
    internal static unsafe void RemovePlotReactor(GcPlPlotReactorMgr* manager, GcPlPlotReactor* reactor)
    {
        if (Host.Get<List<IntPtr>>(manager).Remove(new IntPtr(reactor)))
            Module1.FreeRxBlock(reactor);
    }
}

internal static partial class Host
{
    public sealed partial class HostDocument
    {
        /// <summary>The document's layouts by name; every drawing has its model layout.</summary>
        public readonly List<string> Layouts = new List<string> { "Model" };
    }

    /// <summary>The plot reactors that modules added, in the order they were added.</summary>
    public static readonly List<IntPtr> PlotReactors = new List<IntPtr>();
    private static IntPtr s_plotReactorManager;
    public static IntPtr PlotReactorManager => s_plotReactorManager != IntPtr.Zero ? s_plotReactorManager : (s_plotReactorManager = New(PlotReactors));

    private static unsafe void EachPlotReactor(Action<IntPtr> call)
    {
        // A copy: a handler may remove the last reactor while it runs.
        foreach (var reactor in PlotReactors.ToArray())
            call(reactor);
    }

    /// <summary>
    /// Plots every layout of a document, one page each, to the device or, with a file name, to
    /// that file. cancelPage (from 1) is the page where the user cancels: that page alone, or with
    /// cancelJob the whole job from there on.
    /// </summary>
    public static unsafe void Plot(HostDocument doc, int copies = 1, string fileName = null, int cancelPage = 0, bool cancelJob = false)
    {
        var blocks = new List<IntPtr>();
        var progress = (GcPlPlotProgress*)New(doc);
        var docName = NewString(doc.Name);
        var file = fileName == null ? null : NewString(fileName);
        blocks.AddRange(new[] { (IntPtr)progress, (IntPtr)docName, (IntPtr)file });
        var plotInfos = new List<IntPtr>();
        foreach (var layout in doc.Layouts)
            plotInfos.Add(New(layout));
        blocks.AddRange(plotInfos);

        EachPlotReactor(r => Module1.RaiseBeginPlot((CPlotReactor*)r, progress, GcPlPlotReactor.PlotType.kPlot));
        EachPlotReactor(r => Module1.RaiseBeginDocument((CPlotReactor*)r, (GcPlPlotInfo*)plotInfos[0], docName, copies, fileName != null, file));
        var job = GcPlPlotProgress.PlotCancelStatus.kPlotContinue;
        for (int i = 0; i < plotInfos.Count && job == GcPlPlotProgress.PlotCancelStatus.kPlotContinue; i++)
        {
            var page = (GcPlPlotPageInfo*)New(doc.Layouts[i]);
            blocks.Add((IntPtr)page);
            EachPlotReactor(r => Module1.RaiseBeginPage((CPlotReactor*)r, page, (GcPlPlotInfo*)plotInfos[i], i == plotInfos.Count - 1));
            var sheet = GcPlPlotProgress.SheetCancelStatus.kSheetContinue;
            if (i + 1 == cancelPage && cancelJob)
            {
                job = GcPlPlotProgress.PlotCancelStatus.kPlotCanceledByCancelAllButton;
                sheet = GcPlPlotProgress.SheetCancelStatus.kSheetCanceledByCancelAllButton;
                EachPlotReactor(r => Module1.RaisePlotCancelled((CPlotReactor*)r));
            }
            else if (i + 1 == cancelPage)
            {
                sheet = GcPlPlotProgress.SheetCancelStatus.kSheetCanceledByCancelButton;
                EachPlotReactor(r => Module1.RaisePageCancelled((CPlotReactor*)r));
            }
            EachPlotReactor(r => Module1.RaiseEndPage((CPlotReactor*)r, sheet));
        }
        EachPlotReactor(r => Module1.RaiseEndDocument((CPlotReactor*)r, job));
        EachPlotReactor(r => Module1.RaiseEndPlot((CPlotReactor*)r, job));
        foreach (var block in blocks)
            Free(block);
    }
}
