// Host stand-in: the host's entity picking and selection sets. The drawing is the active document's
// list of line entities. A set is selected by window (both ends inside), crossing (an end inside or
// an edge crossed), window or crossing polygon (alike, with the polygon) or fence (the fence line
// crossed), or read from the command line: an entity number adds it, W or C then two corners select
// by window or crossing, R and A switch to removing and back, a keyword goes to the keyword
// callback, other text to the unknown-input callback, an empty line ends. A set handed to the
// module is a slot holding an OdDbObjectId buffer. Around each prompt the host calls the input
// context reactors of the active document.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;

/// <summary>One link of the host's result buffer chain; resval holds a string's char* or an entity's id.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe partial struct resbuf
{
    internal const short RTSTR = 5005, RTENAME = 5006;
    public resbuf* rbnext;
    public short restype;
    public IntPtr resval;
}

internal static partial class NativeMethods
{
    internal static unsafe resbuf* gcutNewRb(int restype)
    {
        resbuf* rb = (resbuf*)Host.Alloc(sizeof(resbuf));
        rb->restype = (short)restype;
        return rb;
    }

    /// <summary>The current document's pickfirst set becomes these entities.</summary>
    internal static unsafe void gcedSSSetFirst(OdDbObjectId* ids, int count)
    {
        Host.HostDocument doc = Host.ActiveDocument;
        doc.PickFirst.Clear();
        for (int i = 0; i < count; i++)
            doc.PickFirst.Add(Host.EntityOf(new ObjectId(((IntPtr*)ids)[i])));
        Host.ImpliedSelectionChanged(doc);
    }

    /// <summary>Selects by mode (the SelectionMode values) and points, without prompting.</summary>
    internal static unsafe int gcedSSGet(int mode, OdGePoint3d* points, int count, int ssgetFlags, NativeSelectionSet* result)
    {
        Point3d[] pts = new Point3d[count];
        for (int i = 0; i < count; i++)
            pts[i] = new Point3d(points[i].x, points[i].y, points[i].z);
        Host.SelectionRun run = Host.BeginSelection(null, null, ssgetFlags, pts);
        run.Add(Host.Select(run.Doc, (SelectionMode)mode, pts));
        return run.End(Oda.PromptStatus.OK, result);
    }

    /// <summary>Reads a selection from the command line, with the keywords of the last gcedInitGet.</summary>
    internal static unsafe int gcedSSGetPrompt(char* addPrompt, char* removePrompt, int ssgetFlags, SSSetCallback keywordCallback, SSSetCallback unknownCallback, NativeSelectionSet* result)
        => Host.SelectFromCommandLine(addPrompt == null ? "Select objects: " : new string(addPrompt),
            removePrompt == null ? "Remove objects: " : new string(removePrompt), ssgetFlags, keywordCallback, unknownCallback, result);

    internal static unsafe void gcedSSFree(NativeSelectionSet* set) => Host.FreeSet(set);

    internal static unsafe int gcedEntSel(char* prompt, OdDbObjectId* id, OdGePoint3d* point) => Host.PickEntity(false, prompt, id, point);
    internal static unsafe int gcedNEntSel(char* prompt, OdDbObjectId* id, OdGePoint3d* point) => Host.PickEntity(true, prompt, id, point);
}

internal static partial class Host
{
    public sealed partial class HostDocument
    {
        /// <summary>The implied (pickfirst) selection.</summary>
        public readonly List<HostEntity> PickFirst = new List<HostEntity>();
    }

    /// <summary>The entities of a drawing that a window, crossing, polygon or fence selects.</summary>
    public static List<HostEntity> Select(HostDocument doc, SelectionMode mode, Point3d[] pts)
    {
        if (mode == SelectionMode.Window || mode == SelectionMode.Crossing)
            pts = new[] { pts[0], new Point3d(pts[1].X, pts[0].Y, 0), pts[1], new Point3d(pts[0].X, pts[1].Y, 0) };
        bool fence = mode == SelectionMode.FencePolyline;
        var found = new List<HostEntity>();
        foreach (HostEntity e in doc.Entities)
        {
            bool crosses = false;
            for (int i = 0; i + (fence ? 1 : 0) < pts.Length; i++)
                crosses |= Intersect(e.Start, e.End, pts[i], pts[(i + 1) % pts.Length]);
            bool start = !fence && Inside(e.Start, pts), end = !fence && Inside(e.End, pts);
            if (mode == SelectionMode.Window || mode == SelectionMode.WindowPolygon ? start && end : start || end || crosses)
                found.Add(e);
        }
        return found;
    }

    private static bool Inside(Point3d p, Point3d[] poly)
    {
        bool inside = false;
        for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) && p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X)
                inside = !inside;
        return inside;
    }

    private static double Cross(Point3d o, Point3d a, Point3d b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

    private static bool Intersect(Point3d a, Point3d b, Point3d c, Point3d d)
        => Cross(c, d, a) * Cross(c, d, b) <= 0 && Cross(a, b, c) * Cross(a, b, d) <= 0
            && Math.Min(a.X, b.X) <= Math.Max(c.X, d.X) && Math.Min(c.X, d.X) <= Math.Max(a.X, b.X)
            && Math.Min(a.Y, b.Y) <= Math.Max(c.Y, d.Y) && Math.Min(c.Y, d.Y) <= Math.Max(a.Y, b.Y);

    /// <summary>Writes entities into a set's slot as a new OdDbObjectId buffer.</summary>
    public static unsafe void WriteSet(NativeSelectionSet* slot, List<HostEntity> entities)
    {
        IntPtr data = NewBuffer(entities.Count, 8);
        for (int i = 0; i < entities.Count; i++)
            Marshal.WriteIntPtr(data, i * 8, entities[i].Id.OldIdPtr);
        *(IntPtr*)slot = data;
    }

    public static unsafe void FreeSet(NativeSelectionSet* slot)
    {
        Free(*(IntPtr*)slot - 16);
        *(IntPtr*)slot = IntPtr.Zero;
    }

    /// <summary>One selection in progress: its set, its flags and the service handed to the reactors.</summary>
    internal sealed unsafe class SelectionRun
    {
        public HostDocument Doc = ActiveDocument;
        public List<HostEntity> Set = new List<HostEntity>();
        public int Flags;
        public GcEdSelectionSetService* Service;

        /// <summary>Adds entities (a duplicate only where the flags allow it), telling the reactors first.</summary>
        public void Add(List<HostEntity> found)
        {
            var added = found.FindAll(e => (Flags & (int)SelectionFlags.Duplicates) != 0 || !Set.Contains(e));
            Out.WriteLine(found.Count + " found");
            if (added.Count == 0)
                return;
            NativeSelectionSet set, sub;
            WriteSet(&set, Set);
            WriteSet(&sub, added);
            foreach (IntPtr r in InputContextReactors(Doc))
                Module1.OnSelectionAdded((GcMgInputContextReactor*)r, Flags, Service, &set, &sub);
            FreeSet(&set);
            FreeSet(&sub);
            Set.AddRange(added);
        }

        /// <summary>Removes the entities that are in the set, telling the reactors first with their indexes.</summary>
        public void Remove(List<HostEntity> found)
        {
            var removed = Set.FindAll(found.Contains);
            Out.WriteLine(removed.Count + " removed");
            if (removed.Count == 0)
                return;
            NativeSelectionSet set, sub;
            NativeIndexList indexes;
            WriteSet(&set, Set);
            WriteSet(&sub, removed);
            IntPtr data = NewBuffer(removed.Count, 4);
            for (int i = 0; i < removed.Count; i++)
                Marshal.WriteInt32(data, i * 4, Set.IndexOf(removed[i]));
            *(IntPtr*)&indexes = data;
            foreach (IntPtr r in InputContextReactors(Doc))
                Module1.OnSelectionRemoved((GcMgInputContextReactor*)r, Flags, Service, &set, &sub, &indexes);
            FreeSet(&set);
            FreeSet(&sub);
            Free(data - 16);
            Set.RemoveAll(found.Contains);
        }

        /// <summary>Ends the selection (an empty set is an Error), tells the reactors and hands the set over.</summary>
        public int End(Oda.PromptStatus status, NativeSelectionSet* result)
        {
            if (status == Oda.PromptStatus.OK && Set.Count == 0)
                status = Oda.PromptStatus.Error;
            WriteSet(result, Set);
            foreach (IntPtr r in InputContextReactors(Doc))
                Module1.OnSSGetEnding((GcMgInputContextReactor*)r, (int)status, Flags, Service, result);
            foreach (IntPtr r in InputContextReactors(Doc))
                Module1.OnEndSSGet((GcMgInputContextReactor*)r, (int)status, result);
            Delete((IntPtr)Service);
            return (int)status;
        }
    }

    /// <summary>Starts a selection: takes the keywords of the last gcedInitGet and tells the reactors.</summary>
    public static unsafe SelectionRun BeginSelection(string prompt, string keywords, int flags, Point3d[] points)
    {
        var run = new SelectionRun { Flags = flags };
        run.Service = New<GcEdSelectionSetService>(run);
        var pts = new OdGePoint3d[points.Length];
        for (int i = 0; i < points.Length; i++)
            pts[i] = new OdGePoint3d { x = points[i].X, y = points[i].Y, z = points[i].Z };
        fixed (char* p = prompt, k = keywords)
        fixed (OdGePoint3d* pp = pts)
            foreach (IntPtr r in InputContextReactors(run.Doc))
                Module1.OnBeginSSGet((GcMgInputContextReactor*)r, p, k, flags, pp, pts.Length);
        return run;
    }

    public static unsafe int SelectFromCommandLine(string addPrompt, string removePrompt, int flags, SSSetCallback keywordCallback, SSSetCallback unknownCallback, NativeSelectionSet* result)
    {
        string list = s_keywordList;
        s_keywordList = null;
        SelectionRun run = BeginSelection(addPrompt, list, flags, new Point3d[0]);
        bool removing = false;
        while (true)
        {
            string text;
            Oda.PromptStatus status = Read(removing ? removePrompt : addPrompt, list, out text);
            if (status == Oda.PromptStatus.Cancel || status == Oda.PromptStatus.None)
                return run.End(status == Oda.PromptStatus.None ? Oda.PromptStatus.OK : status, result);
            int n;
            List<HostEntity> found;
            if (status == Oda.PromptStatus.Keyword && keywordCallback != null)
                found = CallBack(keywordCallback, text);
            else if (text.Equals("W", StringComparison.OrdinalIgnoreCase) || text.Equals("C", StringComparison.OrdinalIgnoreCase))
            {
                Point3d a, b;
                string first = Ask("First corner: "), second = first == null ? null : Ask("Opposite corner: ");
                if (second == null)
                    return run.End(Oda.PromptStatus.Cancel, result);
                if (!TryParsePoint(first, out a) || !TryParsePoint(second, out b))
                {
                    Out.WriteLine("*Invalid point*");
                    continue;
                }
                found = Select(run.Doc, text.ToUpperInvariant() == "W" ? SelectionMode.Window : SelectionMode.Crossing, new[] { a, b });
            }
            else if (text.Equals("R", StringComparison.OrdinalIgnoreCase) || text.Equals("A", StringComparison.OrdinalIgnoreCase))
            {
                removing = text.ToUpperInvariant() == "R";
                continue;
            }
            else if (int.TryParse(text, out n) && n >= 1 && n <= run.Doc.Entities.Count)
                found = new List<HostEntity> { run.Doc.Entities[n - 1] };
            else if (unknownCallback != null)
                found = CallBack(unknownCallback, text);
            else
            {
                Out.WriteLine("*Invalid selection*");
                continue;
            }
            if (removing)
                run.Remove(found);
            else
                run.Add(found);
            if ((flags & (int)SelectionFlags.SinglePick) != 0 && run.Set.Count > 0)
                return run.End(Oda.PromptStatus.OK, result);
        }
    }

    /// <summary>Calls a module's callback with the text and reads its reply chain: messages are shown, ids are found.</summary>
    private static unsafe List<HostEntity> CallBack(SSSetCallback callback, string text)
    {
        var found = new List<HostEntity>();
        char* input = NewString(text);
        resbuf* rb = callback(input);
        Free((IntPtr)input);
        while (rb != null)
        {
            if (rb->restype == resbuf.RTSTR)
            {
                Out.WriteLine(new string((char*)rb->resval));
                Free(rb->resval);
            }
            else if (EntityOf(new ObjectId(rb->resval)) is HostEntity e)
                found.Add(e);
            resbuf* next = rb->rbnext;
            Free((IntPtr)rb);
            rb = next;
        }
        return found;
    }

    /// <summary>
    /// One entity pick, with the keywords of the last gcedInitGet: an entity number picks it (at its
    /// midpoint), after a rollover over it; empty is None, other text an Error.
    /// </summary>
    public static unsafe int PickEntity(bool nested, char* prompt, OdDbObjectId* id, OdGePoint3d* point)
    {
        string list = s_keywordList;
        s_keywordList = null;
        HostDocument doc = ActiveDocument;
        fixed (char* keywords = list)
            foreach (IntPtr r in InputContextReactors(doc))
                Module1.OnBeginEntsel((GcMgInputContextReactor*)r, nested, prompt, keywords);
        string text;
        int n;
        Oda.PromptStatus status = Read(new string(prompt), list, out text);
        *(IntPtr*)id = IntPtr.Zero;
        *point = new OdGePoint3d();
        if (status == Oda.PromptStatus.OK && int.TryParse(text, out n) && n >= 1 && n <= doc.Entities.Count)
        {
            HostEntity e = doc.Entities[n - 1];
            IntPtr path = New(new FullSubentityPath(new[] { e.Id }));
            foreach (IntPtr r in InputContextReactors(doc))
                Module1.OnRollover((GcMgInputContextReactor*)r, (OdDbFullSubentPath*)path, (OdDbFullSubentPath*)path);
            Delete(path);
            *(IntPtr*)id = e.Id.OldIdPtr;
            *point = new OdGePoint3d { x = (e.Start.X + e.End.X) / 2, y = (e.Start.Y + e.End.Y) / 2, z = (e.Start.Z + e.End.Z) / 2 };
        }
        else if (status == Oda.PromptStatus.OK)
            status = Oda.PromptStatus.Error;
        LastKeyword = status == Oda.PromptStatus.Keyword ? text : "";
        fixed (char* t = status == Oda.PromptStatus.Keyword ? text : null)
            foreach (IntPtr r in InputContextReactors(doc))
                Module1.OnEndEntsel((GcMgInputContextReactor*)r, nested, (int)status, id, point, t);
        return (int)status;
    }
}
