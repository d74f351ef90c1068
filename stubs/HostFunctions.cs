// Host stand-in: the host program's native functions that the module's glue (Module1) calls:
// memory, native destructors and assignments (the short linker names), the module object, BSTR and
// VARIANT helpers, and the MFC throw helpers. Each does its work on the host stand-in's native
// memory (Host.cs).
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void* odrxAlloc(ulong size) => (void*)Host.Alloc((long)size);
    internal static unsafe void odrxFree(void* p) => Host.Free(new IntPtr(p));
    internal static unsafe void delete(void* p) => Host.Delete(new IntPtr(p));
    internal static unsafe void delete<T>(void* p, T* obj) where T : unmanaged => Host.Delete(new IntPtr(p));

    /// <summary>Creates the module object for a module instance.</summary>
    internal static unsafe OdRxObject* fgc(nint hInstance) => Host.New<OdRxObject>(new Host.ModuleObject { Instance = hInstance });
    /// <summary>Releases a run-time object.</summary>
    internal static unsafe void gfc(OdRxObject* p) => Host.Delete(new IntPtr(p));

    // Destructors: the object's state is gone; its memory belongs to its owner.
    internal static unsafe void glt(OdString* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void ggk(OdString* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void gls(GcPlDSDEntry* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void gmf(OdGeEntity2d* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void gmr(GcPlPlotFactory* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void gnm(GcPlPlotPageInfo* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void fbp(GcDMMEPlotProperties* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void fbv(GcDMMXMLAttribute* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void fcc(GcDMMEPlotProperty* p) => Host.Destroy(new IntPtr(p));
    internal static unsafe void fft(GcadCertCRC* p) => Host.Destroy(new IntPtr(p));

    // Assignments: the target takes the source's state.
    internal static unsafe void eux(OdString* a, OdString* b) => Host.Assign(new IntPtr(a), new IntPtr(b));
    internal static unsafe void gls(GcPlDSDEntry* a, GcPlDSDEntry* b) => Host.Assign(new IntPtr(a), new IntPtr(b));
    internal static unsafe void gmi(GcPlPlotConfigInfo* a, GcPlPlotConfigInfo* b) => Host.Assign(new IntPtr(a), new IntPtr(b));
    internal static unsafe void fag(GcDMMEPlotProperty* a, GcDMMEPlotProperty* b) => Host.Assign(new IntPtr(a), new IntPtr(b));
    internal static unsafe void fbg(GcDMMWideString* a, GcDMMWideString* b) => Host.Assign(new IntPtr(a), new IntPtr(b));

    // Arrays: the begin and end of the elements, and the destruction of a range of them.
    internal static unsafe GcPlDSDEntry* evj(DsdEntryRef* a) => (GcPlDSDEntry*)(*(nint*)a);
    internal static unsafe GcPlDSDEntry* evk(DsdEntryRef* a) => End<GcPlDSDEntry>(*(nint*)a);
    internal static unsafe void evf(DsdEntryRef* a, GcPlDSDEntry* begin, GcPlDSDEntry* end) => Host.DestroyRange(new IntPtr(begin), new IntPtr(end));
    internal static unsafe GcDMMEPlotProperty* kjj(AllocationHeader* a) => (GcDMMEPlotProperty*)(*(nint*)a);
    internal static unsafe GcDMMEPlotProperty* ezq(AllocationHeader* a) => End<GcDMMEPlotProperty>(*(nint*)a);
    internal static unsafe void ezp(AllocationHeader* a, GcDMMEPlotProperty* begin, GcDMMEPlotProperty* end) => Host.DestroyRange(new IntPtr(begin), new IntPtr(end));
    internal static unsafe GcDMMWideString* kjl(WideStringRef* a) => (GcDMMWideString*)(*(nint*)a);
    internal static unsafe GcDMMWideString* fax(WideStringRef* a) => End<GcDMMWideString>(*(nint*)a);
    internal static unsafe void faw(WideStringRef* a, GcDMMWideString* begin, GcDMMWideString* end) => Host.DestroyRange(new IntPtr(begin), new IntPtr(end));

    private static unsafe T* End<T>(nint data) where T : unmanaged => (T*)(data + Host.BufferLength(data) * sizeof(T));

    /// <summary>Release a reference-counted buffer, given its header.</summary>
    internal static unsafe void etl(HnBufferRef.Buffer* header) => Host.ReleaseBuffer(new IntPtr(header));
    internal static unsafe void fcg(AllocationHeader.Buffer* header) => Host.ReleaseBuffer(new IntPtr(header));
    /// <summary>Frees memory of the host's allocator.</summary>
    internal static unsafe void gih(void* p) => Host.Free(new IntPtr(p));

    // BSTR: a 4-byte byte length lies right below the characters.
    internal static unsafe char* SysAllocStringByteLen(sbyte* source, uint length)
    {
        var block = (byte*)Host.Alloc(length + 6);
        *(uint*)block = length;
        if (source != null)
            Buffer.MemoryCopy(source, block + 4, length, length);
        return (char*)(block + 4);
    }

    internal static unsafe uint SysStringByteLen(char* bstr) => bstr == null ? 0 : *(uint*)((byte*)bstr - 4);

    internal static unsafe int VariantCopy(tagVARIANT* target, tagVARIANT* source)
    {
        Buffer.MemoryCopy(source, target, 24, 24);
        return 0;
    }

    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section) => Host.Destroy(new IntPtr(section));

    internal static void AfxThrowMemoryException() => throw new OutOfMemoryException();
    internal static void AfxThrowOleException(int hr) => throw new COMException(null, hr);
}

internal static partial class NativeMethods
{
    internal static void FreeMemory(long block) => Host.Free(new IntPtr(block));
    internal static unsafe void AssignWideString(GcDMMWideString* target, GcDMMWideString* source) => Host.Assign(new IntPtr(target), new IntPtr(source));
}
