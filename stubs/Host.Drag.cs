// Host stand-in: the host's dragging. Each typed point is one cursor move: the host hands it to
// the drag's sampler (a selection's drag callback, or a jig's Sampler then Update and its drawing)
// and moves the dragged selection's images by the transform that comes back. An empty line
// accepts the last point, the end of input or *Cancel* cancels; Dragging is true only meanwhile.
using System;
using System.Collections.Generic;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

internal static unsafe partial class NativeMethods
{
    /// <summary>Drags the entities of a selection; the result is the accepted point.</summary>
    internal static int gcedDragGen(OdDbObjectId* ids, int count, char* message, int cursor, GcHandleSlot* callback, OdGePoint3d* result)
    {
        var entities = new List<Host.HostEntity>();
        Host.DragImages.Clear();
        for (int i = 0; i < count; i++)
        {
            entities.Add(Host.EntityOf(new ObjectId(*(IntPtr*)&ids[i])));
            Host.DragImages.Add(new[] { entities[i].Start, entities[i].End });
        }
        Point3d last;
        int status = Host.Drag(new string(message), cursor, p =>
        {
            Matrix3d xform = Matrix3d.Identity;
            OdGePoint3d q = new OdGePoint3d { x = p.X, y = p.Y, z = p.Z };
            int s = Module1.DragSample(callback, &q, &xform);
            if (s == 0)
                for (int i = 0; i < count; i++)
                    Host.DragImages[i] = new[] { entities[i].Start.TransformBy(xform), entities[i].End.TransformBy(xform) };
            return s;
        }, out last);
        *result = new OdGePoint3d { x = last.X, y = last.Y, z = last.Z };
        return status;
    }

    /// <summary>Drags a jig: Sampler for each move, then Update and the drawing when it changed.</summary>
    internal static int gcedDragJig(NordaRia.EditorInput.GcMgJig* jig, NordaRia.EditorInput.GcMgJigDrawable* drawable, char* message, int cursor)
    {
        IntPtr drawContext = Host.New(new NordaRia.GraphicsInterface.ViewportDraw.State());
        try
        {
            Point3d last;
            return Host.Drag(new string(message), cursor, p =>
            {
                OdGePoint3d q = new OdGePoint3d { x = p.X, y = p.Y, z = p.Z };
                int s = Module1.JigSampler(jig, &q);
                if (s == 0 && Module1.JigUpdate(jig) != 0 && drawable != null)
                    Module1.JigWorldDraw(drawable, (void*)drawContext);
                return s;
            }, out last);
        }
        finally
        {
            Host.Free(drawContext);
        }
    }
}

internal static partial class Host
{
    /// <summary>The images of the last dragged selection: each entity's start and end as last moved.</summary>
    public static readonly List<Point3d[]> DragImages = new List<Point3d[]>();

    /// <summary>The cursor that the running drag shows.</summary>
    public static int DragCursor;

    /// <summary>
    /// Runs a drag in the active document: move gets each cursor point (after the point filter and
    /// monitor) and gives a sampler status back; Cancel (2) from it ends the drag. The document's
    /// input context reactors hear the drag start and end.
    /// </summary>
    public static unsafe int Drag(string message, int cursor, Func<Point3d, int> move, out Point3d last)
    {
        HostDocument doc = ActiveDocument;
        fixed (char* prompt = message)
            foreach (IntPtr r in InputContextReactors(doc))
                Module1.OnBeginDragSequence((NordaRia.EditorInput.GcMgInputContextReactor*)r, prompt);
        Oda.PromptStatus status;
        bool moved = false;
        last = default(Point3d);
        Dragging = true;
        DragCursor = cursor;
        try
        {
            while (true)
            {
                string line = Ask(message);
                if (line == null || line == "*Cancel*")
                {
                    status = Oda.PromptStatus.Cancel;
                    break;
                }
                if (line.Length == 0)
                {
                    status = moved ? Oda.PromptStatus.OK : Oda.PromptStatus.None;
                    break;
                }
                Point3d p;
                bool retry = false;
                if (!TryParsePoint(line, out p))
                    continue;
                InputPointTaken(doc, ref p, ref retry);
                if (retry)
                    continue;
                last = p;
                moved = true;
                if (move(p) == 2)
                {
                    status = Oda.PromptStatus.Cancel;
                    break;
                }
            }
        }
        finally
        {
            Dragging = false;
            DragCursor = 0;
        }
        OdGePoint3d pick = new OdGePoint3d { x = last.X, y = last.Y, z = last.Z };
        foreach (IntPtr r in InputContextReactors(doc))
            Module1.OnEndDragSequence((NordaRia.EditorInput.GcMgInputContextReactor*)r, (int)status, &pick);
        return (int)status;
    }
}
