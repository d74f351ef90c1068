/*
 * Selecting without a prompt: the window, crossing, polygon and fence methods each pass a
 * selection mode and their points to SelectByPoints. It copies the points into native structs on
 * the stack, asks the host for a set, turns the set into a PromptSelectionResult and frees the
 * host's set. SetImpliedSelection goes the other way and hands a set's ids to the host.
 */
using System;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    public sealed partial class Editor
    {
        public unsafe void SetImpliedSelection(SelectionSet selectionSet)
        {
            // The set's ids become the pickfirst set of the host's current document.
            ObjectId[] ids = selectionSet.GetObjectIds();
            // fixed pins the array for the host call; an empty array gives a null pointer with a
            // count of 0.
            fixed (ObjectId* p = ids)
                NativeMethods.gcedSSSetFirst((OdDbObjectId*)p, ids.Length);
        }
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
        {
            return SelectByPoints(SelectionMode.Window, new Point3d[] { pt1, pt2 }, 0);
        }
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter, bool forceSubEntitySelection)
        {
            // Only the crossing window can ask for subentities, by passing the SubEntities flag;
            // the other methods pass 0.
            return SelectByPoints(SelectionMode.Crossing, new Point3d[] { pt1, pt2 },
                forceSubEntitySelection ? (int)SelectionFlags.SubEntities : 0);
        }
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter)
        {
            return SelectByPoints(SelectionMode.WindowPolygon, polygon.ToArray(), 0);
        }
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter)
        {
            return SelectByPoints(SelectionMode.CrossingPolygon, polygon.ToArray(), 0);
        }
        public PromptSelectionResult SelectFence(Point3dCollection fence, SelectionFilter filter)
        {
            return SelectByPoints(SelectionMode.FencePolyline, fence.ToArray(), 0);
        }

        /// <summary>
        /// Selects by points without prompting: the host's set is copied into the result and freed.
        /// </summary>
        private unsafe PromptSelectionResult SelectByPoints(SelectionMode mode, Point3d[] points, int ssgetFlags)
        {
            // Example: a two-point window fills pts[0] and pts[1] with the two corners' X, Y and
            // Z.
            OdGePoint3d* pts = stackalloc OdGePoint3d[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                pts[i].x = points[i].X;
                pts[i].y = points[i].Y;
                pts[i].z = points[i].Z;
            }
            NativeSelectionSet ss;
            int status = NativeMethods.gcedSSGet((int)mode, pts, points.Length, ssgetFlags, &ss);
            PromptSelectionResult result = Module1.ToSelectionResult(status, &ss);
            // The host's set is freed only after ToSelectionResult has read it.
            NativeMethods.gcedSSFree(&ss);
            return result;
        }
    }
}
