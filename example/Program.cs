// The host's part and no more: load the module, open one drawing of a few lines, hand the host's
// command line to standard input, run one short command as a plug-in writes it, unload.
using System;
using NordaRia.ApplicationServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;

internal static class HostExample
{
    private static void Main()
    {
        Host.Load();
        var drawing = Host.OpenDocument("example.dwg");
        Host.AddLine(drawing, new Point3d(0, 0, 0), new Point3d(4, 0, 0));
        Host.AddLine(drawing, new Point3d(1, 1, 0), new Point3d(3, 2, 0));
        Host.AddLine(drawing, new Point3d(5, 5, 0), new Point3d(9, 9, 0));
        Host.In = Console.In;

        PluginCommand();

        Host.Unload();
    }

    /// <summary>A plug-in's command: a point, a keyword and a window selection through Editor.</summary>
    private static void PluginCommand()
    {
        Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

        PromptPointResult point = ed.GetPoint("\nBase point: ");
        Console.WriteLine("point: {0} {1}", point.Status, point.Value);

        PromptResult keyword = ed.GetKeywords("\nMode [Copy/Move]: ", new[] { "Copy", "Move" });
        Console.WriteLine("keyword: {0} {1}", keyword.Status, keyword.StringResult);

        PromptPointResult corner = ed.GetCorner("\nOther corner: ", point.Value);
        PromptSelectionResult selection = ed.SelectWindow(point.Value, corner.Value);
        Console.WriteLine("selected: {0} {1}", selection.Status,
            selection.Value == null ? 0 : selection.Value.Count);
    }
}
