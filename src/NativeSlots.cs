/*
 * Declares fixed 8-byte value types that stand in for single-pointer native cells, so managed code
 * can take their address, embed them in native blocks and pass them to native code as raw memory.
 * Each has one private long field and an explicit Size of 8, so a pointer to any of them can be
 * read or written as an nint*, the way the Module1 helpers reach handle cells. The array-shaped
 * types also nest a 16-byte Buffer type that describes the header in front of the data.
 */
using System.Runtime.InteropServices;

// Handle slots: each is one 8-byte cell that holds a GCHandle's value (or a native pointer) for
// native code, written and read by the Module1 helpers.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct JigHandle { private long handle; }
/// <summary>
/// Every type in this group has the same layout; keeping them as separate types only stops one kind
/// of cell from being passed where another is expected at compile time.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EntityHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DrawJigHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EditorHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PointFilterHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PointMonitorHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PublisherHandle { private long handle; }
/// <summary>
/// From here the field is named pointer instead of handle, but the 8-byte layout is identical, so
/// nothing in the layout itself tells a GCHandle value from a native address.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PlotReactorHandle { private long pointer; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct MetadataReactorHandle { private long pointer; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PlotPageInfoHandle { private long pointer; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct JigDimensionHandle { private long pointer; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct RxObjectRef { private long pointer; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PlotPageInfoRef { private long pointer; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ResBufRef { private long pointer; }

// Array views: the slot holds a pointer to the first element; a 16-byte Buffer header (reference
// count first) lies right below the data.
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CurveArray { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
/// <summary>
/// Buffer declares only the 4-byte counter, yet Size forces it to 16 bytes, so the step back from
/// data to header stays fixed: with m_pData at 0x1010, the header and its counter start at 0x1000.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CurveArrayView { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct PointArray { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HandleBufferRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HlBufferRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HnBufferRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DsdEntryRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HqBufferRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct HtBufferRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
/// <summary>
/// Each nested Buffer is a separate type inside its own outer struct, so code that reads a header
/// must name the matching outer type, even though every header shown has the same layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IntPointerRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IkBufferRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct WideStringRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ResourceInfoRef { private long m_pData; [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Buffer { private int m_nRefCounter; } }
/// <summary>
/// These three list types carry only the data pointer and declare no Buffer header type, unlike the
/// array views above.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeSelectionSet { private long m_pData; }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeIndexList { private long m_pData; }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeSubentIndexList { private long m_pData; }

/// <summary>This module's native module object, the one odrxCreateModuleObject hands the host.</summary>
internal struct ApMgModule { private long m_vtable; }
