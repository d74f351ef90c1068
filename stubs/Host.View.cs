// Host stand-in: the host's view and display state, per document: its space (model or paper), its
// current view, counts of regenerations, redraws and display updates, its viewports (tiles of the
// screen, numbered from 1) and its command version; and the host functions that read or change it.
using System.Collections.Generic;
using System.Drawing;

internal static partial class Host
{
    public sealed partial class HostDocument
    {
        public bool PaperSpace;
        public ViewRecord CurrentView;
        public int Regens, Redraws, DisplayUpdates;
        /// <summary>Viewport n is the tile Viewports[n - 1], in screen coordinates.</summary>
        public readonly List<Rectangle> Viewports = new List<Rectangle>();
        public int CommandVersion = 1;
    }

    /// <summary>Whether a drag sequence is running.</summary>
    public static bool Dragging;
}

internal partial class Module1
{
    /// <summary>The number of the active document's viewport that holds a screen point; 0 when none does.</summary>
    internal static int gcedGetWinNum(int x, int y)
    {
        List<Rectangle> viewports = Host.ActiveDocument.Viewports;
        for (int i = 0; i < viewports.Count; i++)
            if (viewports[i].Contains(x, y))
                return i + 1;
        return 0;
    }

    internal static void gcedMspace() => Host.ActiveDocument.PaperSpace = false;
    internal static void gcedPspace() => Host.ActiveDocument.PaperSpace = true;

    /// <summary>The record becomes the current view (viewport 0: the current one).</summary>
    internal static unsafe void gcedSetCurrentView(OdDbViewTableRecord* view, int viewport)
        => Host.ActiveDocument.CurrentView = Host.Get<Host.ViewRecord>(view);

    internal static void gcedPostRegenAll() => Host.ActiveDocument.Regens++;
    internal static void gcedRedraw(int entity, int mode) => Host.ActiveDocument.Redraws++;
    internal static void gcedUpdateDisplay() => Host.ActiveDocument.DisplayUpdates++;

    /// <summary>Sets the command version; returns the one it replaces.</summary>
    internal static int gcedInitCommandVersion(byte version)
    {
        int previous = Host.ActiveDocument.CommandVersion;
        Host.ActiveDocument.CommandVersion = version;
        return previous;
    }

    internal static int gcedGetCommandVersion() => Host.ActiveDocument.CommandVersion;
    internal static int gcedIsDragging() => Host.Dragging ? 1 : 0;
}
