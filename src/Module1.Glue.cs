internal partial class Module1
{
    /// <summary>The module object that odrxCreateModuleObject builds once and hands out after.</summary>
    internal static unsafe OdRxModule* cim;

    internal static unsafe void ReleaseManagedHandleRef(ATL.ManagedHandleRef* a)
    {
        // An empty slot holds no handle, so there is nothing to free.
        var value = new System.IntPtr(*(nint*)(&*a));
        if (value != System.IntPtr.Zero)
        {
            ((System.Runtime.InteropServices.GCHandle)value).Free();
        }
        *(nint*)(&*a) = 0;
    }

    internal static unsafe void CopyManagedHandleRef(ATL.ManagedHandleRef* a, ATL.ManagedHandleRef* b)
    {
        // The copy gets a handle of its own to the same target, so each slot is freed once.
        var value = new System.IntPtr(*(nint*)(&*b));
        var target = value == System.IntPtr.Zero ? null : ((System.Runtime.InteropServices.GCHandle)value).Target;
        *(nint*)(&*a) = value == System.IntPtr.Zero ? 0 : (nint)System.Runtime.InteropServices.GCHandle.Alloc(target);
    }

    internal static unsafe void DestroyGcHandleSlot(GcHandleSlot* a)
    {
        DestroyHandleCell((nint*)a);
    }

    internal static unsafe void DestroyGcHandleCell(GcHandleCell* a)
    {
        DestroyHandleCell((nint*)a);
    }

    private static unsafe void DestroyHandleCell(nint* a)
    {
        // Free then zero, the same rule as FreeJigHandle.
        if (*a != 0)
        {
            ((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*a)).Free();
        }
        *a = 0;
    }
}
