// Host stand-in: plays the CAD host program that loads this module. The host program itself is not
// here and is not rebuilt; this class does its part plainly. It owns the native objects (documents,
// the drawing's entities, reactors and the rest) as blocks of native memory that it maps to its own
// state, reads the command line's answers from a TextReader (Console.In unless a test sets one)
// and echoes prompts to a TextWriter. Each area of the host lives in a Host.*.cs file beside this.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

internal static partial class Host
{
    // ------------------------------------------------------------------ native memory
    private static readonly Dictionary<IntPtr, object> s_objects = new Dictionary<IntPtr, object>();
    private static readonly HashSet<IntPtr> s_blocks = new HashSet<IntPtr>();

    /// <summary>Allocates a zeroed block of native memory.</summary>
    public static IntPtr Alloc(long size)
    {
        var p = Marshal.AllocHGlobal(new IntPtr(Math.Max(size, 8)));
        for (long i = 0; i < Math.Max(size, 8); i++)
            Marshal.WriteByte(p, (int)i, 0);
        s_blocks.Add(p);
        return p;
    }

    /// <summary>Frees a block from Alloc and drops any state mapped to it.</summary>
    public static void Free(IntPtr p)
    {
        if (p == IntPtr.Zero)
            return;
        s_objects.Remove(p);
        if (s_blocks.Remove(p))
            Marshal.FreeHGlobal(p);
    }

    /// <summary>Allocates a native object: a block whose address maps to the host's state for it.</summary>
    public static IntPtr New(object state, long size = 64)
    {
        var p = Alloc(size);
        s_objects[p] = state;
        return p;
    }

    public static unsafe T* New<T>(object state, long size = 64) where T : unmanaged => (T*)New(state, size);

    public static T Get<T>(IntPtr p) => p != IntPtr.Zero && s_objects.TryGetValue(p, out var o) && o is T t ? t : default(T);
    public static unsafe T Get<T>(void* p) => Get<T>(new IntPtr(p));

    /// <summary>The native destructor: the object's state is gone, its memory stays with its owner.</summary>
    public static void Destroy(IntPtr p) { s_objects.Remove(p); }

    /// <summary>The native assignment: the target takes the source's state.</summary>
    public static void Assign(IntPtr target, IntPtr source)
    {
        if (s_objects.TryGetValue(source, out var o))
            s_objects[target] = o;
        else
            s_objects.Remove(target);
    }

    /// <summary>Destroys the objects that lie in [begin, end).</summary>
    public static void DestroyRange(IntPtr begin, IntPtr end)
    {
        var dead = new List<IntPtr>();
        foreach (var p in s_objects.Keys)
            if ((long)p >= (long)begin && (long)p < (long)end)
                dead.Add(p);
        foreach (var p in dead)
            s_objects.Remove(p);
    }

    /// <summary>Deletes a native object: destroys it and frees its memory.</summary>
    public static void Delete(IntPtr p) { Free(p); }

    /// <summary>The number of native blocks still allocated.</summary>
    public static int LiveBlocks => s_blocks.Count;

    /// <summary>
    /// A reference-counted array: a 16-byte header (reference count, grow length, physical and
    /// logical length) lies right below the element data; the data pointer is what a slot holds.
    /// </summary>
    public static IntPtr NewBuffer(int count, int elementSize)
    {
        var block = Alloc(16 + (long)count * elementSize);
        Marshal.WriteInt32(block, 0, 1);
        Marshal.WriteInt32(block, 8, count);
        Marshal.WriteInt32(block, 12, count);
        return block + 16;
    }

    public static int BufferLength(IntPtr data) => data == IntPtr.Zero ? 0 : Marshal.ReadInt32(data - 16, 12);

    /// <summary>Drops one reference to a buffer (given by its header) and frees it after the last.</summary>
    public static void ReleaseBuffer(IntPtr header)
    {
        int refs = Marshal.ReadInt32(header) - 1;
        Marshal.WriteInt32(header, refs);
        if (refs <= 0)
            Free(header);
    }

    /// <summary>A native string of UTF-16 characters, zero-terminated, in a block of its own.</summary>
    public static unsafe char* NewString(string s)
    {
        s = s ?? "";
        var p = (char*)Alloc((s.Length + 1) * 2);
        for (int i = 0; i < s.Length; i++)
            p[i] = s[i];
        return p;
    }

    // ------------------------------------------------------------------ command line
    /// <summary>Where the host reads the command line's answers from.</summary>
    public static TextReader In { get; set; } = Console.In;
    /// <summary>Where the host echoes its prompts and the answers it read.</summary>
    public static TextWriter Out { get; set; } = Console.Out;

    /// <summary>Shows a prompt and reads one answer; null at the end of input.</summary>
    public static string Ask(string prompt)
    {
        Out.Write(prompt);
        var line = In.ReadLine();
        Out.WriteLine(line ?? "");
        return line?.Trim();
    }

    // ------------------------------------------------------------------ module load
    internal sealed class ModuleInstance { }
    internal sealed class ModuleObject { public IntPtr Instance; }

    public static bool Loaded { get; private set; }
    public static Version ApiVersion { get; private set; }
    private static unsafe OdRxModule* s_module;

    /// <summary>Loads this module as the host does: creates its module object, reads its API version, initializes it.</summary>
    public static unsafe void Load()
    {
        if (Loaded)
            return;
        var instance = (HINSTANCE__*)New(new ModuleInstance());
        s_module = Module1.odrxCreateModuleObject(&instance);
        int major, minor, majorBuild, minorBuild;
        Module1.odrxGetAPIVersion(&major, &minor, &majorBuild, &minorBuild);
        ApiVersion = new Version(major, minor, majorBuild, minorBuild);
        Module1.InitializeApplication((ApMgModule*)s_module);
        Loaded = true;
    }

    /// <summary>Unloads this module: cleans it up and releases its module object.</summary>
    public static unsafe void Unload()
    {
        if (!Loaded)
            return;
        Module1.CleanUpApplication((ApMgModule*)s_module);
        Module1.ReleaseRxModule(s_module);
        Module1.cim = null;
        s_module = null;
        Loaded = false;
    }

    // ------------------------------------------------------------------ documents and drawings
    /// <summary>One line entity of a drawing: its number (typed to pick it), id and end points.</summary>
    public sealed class HostEntity
    {
        public int Number;
        public ObjectId Id;
        public Point3d Start, End;
        public HostDocument Document;
    }

    /// <summary>An open document: its name, native pointer, database and drawing.</summary>
    public sealed partial class HostDocument
    {
        public string Name;
        public IntPtr Pointer;
        public IntPtr Database;
        public readonly List<HostEntity> Entities = new List<HostEntity>();
    }

    /// <summary>A view table record, as the host keeps it.</summary>
    public sealed class ViewRecord
    {
    }

    internal sealed class DatabaseState { public HostDocument Document; }
    internal sealed class EntityStub { public HostEntity Entity; }

    public static readonly List<HostDocument> Documents = new List<HostDocument>();
    public static HostDocument ActiveDocument { get; private set; }

    /// <summary>Opens a document; it becomes the active one.</summary>
    public static HostDocument OpenDocument(string name)
    {
        var doc = new HostDocument { Name = name };
        doc.Pointer = New(doc);
        doc.Database = New(new DatabaseState { Document = doc });
        Documents.Add(doc);
        DocumentOpened(doc);
        Activate(doc);
        return doc;
    }

    /// <summary>Makes a document the active one.</summary>
    public static void Activate(HostDocument doc)
    {
        var previous = ActiveDocument;
        ActiveDocument = doc;
        if (previous != doc)
            DocumentActivated(previous, doc);
    }

    static partial void DocumentOpened(HostDocument doc);
    static partial void DocumentActivated(HostDocument previous, HostDocument doc);

    public static HostDocument DocumentOf(IntPtr pointer) => Get<HostDocument>(pointer);

    /// <summary>Adds a line entity to a drawing; its number is its place in the drawing, from 1.</summary>
    public static HostEntity AddLine(HostDocument doc, Point3d start, Point3d end)
    {
        var e = new HostEntity { Number = doc.Entities.Count + 1, Start = start, End = end, Document = doc };
        e.Id = new ObjectId(New(new EntityStub { Entity = e }));
        doc.Entities.Add(e);
        return e;
    }

    public static HostEntity EntityOf(ObjectId id) => Get<EntityStub>(id.OldIdPtr)?.Entity;
    public static int EntityNumber(IntPtr stub) => Get<EntityStub>(stub)?.Entity.Number ?? 0;
}
