internal partial class Module1
{
    /// <summary>
    /// Ignores the jig and always returns null, so a caller must handle having no entity for it.
    /// </summary>
    internal static unsafe OdDbEntity* NullJigEntity(NordaRia.EditorInput.GcMgJig* a)
    {
        return null;
    }

    /// <summary>
    /// dimScale is never read and the result is always null, so callers get no dimension handle
    /// whatever scale they pass.
    /// </summary>
    internal static unsafe JigDimensionHandle* JigDimensionForScale(NordaRia.EditorInput.GcMgJig* a, double dimScale)
    {
        return null;
    }

    /// <summary>
    /// Reports eOk without reading dimData or dimValue, so the call succeeds but changes nothing.
    /// </summary>
    internal static unsafe Oda.OdResult ApplyJigDimension(NordaRia.EditorInput.GcMgJig* a, OdDbDimData* dimData, double dimValue)
    {
        return Oda.OdResult.eOk;
    }

    /// <summary>
    /// Every jig drawable is reported as kGeometry, whatever a points to.
    /// </summary>
    internal static unsafe OdGiDrawable.DrawableType GetDrawableType(NordaRia.EditorInput.GcMgJigDrawable* a)
    {
        return OdGiDrawable.DrawableType.kGeometry;
    }

    /// <summary>
    /// Always zero, so no flag bit can ever test as set for a jig drawable.
    /// </summary>
    internal static unsafe int GetDrawableFlags(NordaRia.EditorInput.GcMgJigDrawable* a)
    {
        return 0;
    }

    /// <summary>
    /// Zeroes the first pointer-sized field of the caller's id and returns that same pointer, so
    /// the caller gets an empty id. b is dereferenced without a check and must not be null.
    /// </summary>
    internal static unsafe OdDbObjectId* GetDrawableObjectId(NordaRia.EditorInput.GcMgJigDrawable* a, OdDbObjectId* b)
    {
        *(nint*)(&*b) = 0;
        return b;
    }

    /// <summary>
    /// There is never a stub; null is returned for every drawable.
    /// </summary>
    internal static unsafe OdDbStub* GetDrawableStub(NordaRia.EditorInput.GcMgJigDrawable* a)
    {
        return null;
    }

    /// <summary>
    /// pNode is discarded, so GetDrawableNode still returns null after this call.
    /// </summary>
    internal static unsafe void SetDrawableNode(NordaRia.EditorInput.GcMgJigDrawable* a, OdGsNode* pNode)
    {
    }

    internal static unsafe OdGsNode* GetDrawableNode(NordaRia.EditorInput.GcMgJigDrawable* a)
    {
        return null;
    }

    /// <summary>
    /// Casts the drawable to its OdRxObject base and hands it to gfc. ReleaseApMgModule,
    /// ReleaseRxObjectRef and ReleaseRxModule use the same call for their own types.
    /// </summary>
    internal static unsafe void ReleaseDrawable(OdGiDrawable* a)
    {
        gfc((OdRxObject*)a);
    }

    /// <summary>
    /// GCHandle.Alloc with no type gives a normal handle, which keeps the jig reachable until the
    /// handle is freed. The handle's integer value goes into the first pointer-sized field of a,
    /// and a is returned so the call can be chained. FreeJigHandle must run exactly once per
    /// allocation.
    /// </summary>
    internal static unsafe JigHandle* AllocJigHandle(JigHandle* a, NordaRia.EditorInput.Jig t)
    {
        var handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(nint*)(&*a) = handle;
        return a;
    }

    /// <summary>
    /// Turns the stored integer back into a GCHandle, frees it, then zeroes the slot. After that, a
    /// second call fails at the conversion, because a zero IntPtr cannot be cast to a GCHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeJigHandle(JigHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(nint*)(&*a) = 0;
    }

    /// <summary>
    /// Reads the handle in the slot and casts its target to Jig. A null target yields null, and a
    /// target of another type throws InvalidCastException. ResolveJigHandle has the same body.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.Jig GetJigFromHandle(JigHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.Jig)handle.Target;
    }

    /// <summary>
    /// Same steps as GetJigFromHandle. The slot must hold a live handle, or the cast from IntPtr
    /// throws.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.Jig ResolveJigHandle(JigHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.Jig)handle.Target;
    }

    internal static unsafe EntityHandle* AllocEntityHandle(EntityHandle* a, NordaRia.DatabaseServices.Entity t)
    {
        // The same rule as the jig handle applies. The entity stays reachable until
        // FreeEntityHandle runs once on this slot.
        var handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(nint*)(&*a) = handle;
        return a;
    }

    /// <summary>
    /// Mirrors FreeJigHandle for entity slots. Zeroing the slot after Free turns a repeated free
    /// into an exception at the cast rather than a second Free on the same value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeEntityHandle(EntityHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(nint*)(&*a) = 0;
    }

    /// <summary>
    /// The target is cast to Entity, so a slot filled by another Alloc helper throws
    /// InvalidCastException here.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.DatabaseServices.Entity GetEntityFromHandle(EntityHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.DatabaseServices.Entity)handle.Target;
    }

    /// <summary>
    /// Same pinning-free normal handle as AllocJigHandle, typed for DrawJig. It pairs with
    /// FreeDrawJigHandle and GetDrawJigFromHandle.
    /// </summary>
    internal static unsafe DrawJigHandle* AllocDrawJigHandle(DrawJigHandle* a, NordaRia.EditorInput.DrawJig t)
    {
        var handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(nint*)(&*a) = handle;
        return a;
    }

    /// <summary>
    /// Frees the DrawJig handle and clears the slot, so the DrawJig can be collected once nothing
    /// else refers to it.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeDrawJigHandle(DrawJigHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(nint*)(&*a) = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.DrawJig GetDrawJigFromHandle(DrawJigHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.DrawJig)handle.Target;
    }

    /// <summary>
    /// Sets no traits and returns zero. traits is never touched.
    /// </summary>
    internal static unsafe uint GetDrawableTraitsFlags(OdGiDrawable* a, OdGiDrawableTraits* traits)
    {
        return 0;
    }

    /// <summary>
    /// All inputs are ignored, including bReset, and zero is returned.
    /// </summary>
    internal static unsafe int GetDrawableSubentityFlags(OdGiDrawable* a, ulong nSubentId, ulong nMouseFlags, int bReset)
    {
        return 0;
    }

    /// <summary>
    /// No helper here allocates an EditorHandle, so the slot must already hold a GCHandle value
    /// created by other code, or the cast from IntPtr throws.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.Editor GetEditorFromHandle(EditorHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.Editor)handle.Target;
    }

    /// <summary>
    /// Allocates nothing. It replaces the target of the handle already in the slot. Setting Target
    /// updates the runtime's handle entry, so every reader of that slot sees the new delegate. An
    /// empty slot makes the cast throw.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe PointFilterHandle* SetPointFilterHandle(PointFilterHandle* a, NordaRia.EditorInput.PointFilterEventHandler t)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Target = t;
        return a;
    }

    /// <summary>
    /// Returns the delegate most recently stored by SetPointFilterHandle, or null if none was set.
    /// ReadPointFilterHandle is identical.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.PointFilterEventHandler GetPointFilterFromHandle(PointFilterHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.PointFilterEventHandler)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.PointFilterEventHandler ReadPointFilterHandle(PointFilterHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.PointFilterEventHandler)handle.Target;
    }

    /// <summary>
    /// Same shape as SetPointFilterHandle for monitor delegates. The handle must already exist in
    /// the slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe PointMonitorHandle* SetPointMonitorHandle(PointMonitorHandle* a, NordaRia.EditorInput.PointMonitorEventHandler t)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Target = t;
        return a;
    }

    /// <summary>
    /// Returns the current monitor delegate. ReadPointMonitorHandle has the same body.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.PointMonitorEventHandler GetPointMonitorFromHandle(PointMonitorHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.PointMonitorEventHandler)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.EditorInput.PointMonitorEventHandler ReadPointMonitorHandle(PointMonitorHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.EditorInput.PointMonitorEventHandler)handle.Target;
    }

    /// <summary>
    /// The slot holds the address of the first element, and each element is an 8-byte pointer.
    /// Index 3 on a base of 4096 gives 4096 + 24 = 4120. The checked arithmetic throws
    /// OverflowException on nint overflow, but there is no check against the array's length.
    /// </summary>
    internal static unsafe OdGeCurve3d** CurveArrayItemPtr(CurveArray* a, int arrayIndex)
    {
        return (OdGeCurve3d**)(checked(8 * (nint)arrayIndex + *(nint*)(&*a)));
    }

    /// <summary>
    /// The buffer header sits 16 bytes below the data pointer. Data at 4112 gives a header at 4096.
    /// </summary>
    internal static unsafe CurveArrayView.Buffer* CurveArrayBuffer(CurveArrayView* a)
    {
        return (CurveArrayView.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe OdGeCurve3d** CurveArrayData(CurveArray* a)
    {
        // Returns the data address itself, which equals item 0 from CurveArrayItemPtr.
        return (OdGeCurve3d**)(*(nint*)(&*a));
    }

    internal static unsafe CurveArray.Buffer* CurveArrayBufferOf(CurveArray* a)
    {
        return (CurveArray.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    /// <summary>
    /// Reinterprets the point in place, so writes through the result change the point's coordinates
    /// as consecutive doubles. Nothing is copied.
    /// </summary>
    internal static unsafe double* asDblArray(OdGePoint3d* pnt)
    {
        return (double*)pnt;
    }

    /// <summary>
    /// Only zeroes the slot. The object it held is not released here.
    /// </summary>
    internal static unsafe OdRxObjectPtr* ClearObjRxPtr(OdRxObjectPtr* a)
    {
        *(nint*)(&*a) = 0;
        return a;
    }

    /// <summary>
    /// True only when the slot's pointer-sized value is zero, which is the state ClearObjRxPtr
    /// leaves.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsObjRxPtrNull(OdRxObjectPtr* a)
    {
        return *(nint*)(&*a) == 0;
    }

    /// <summary>
    /// Same 8-byte stride as CurveArrayItemPtr. Index 5 is 40 bytes past the data address, again
    /// without a length check.
    /// </summary>
    internal static unsafe OdDbObjectId* ObjectIdArrayItemPtr(NativeSelectionSet* a, int arrayIndex)
    {
        return (OdDbObjectId*)(checked(8 * (nint)arrayIndex + *(nint*)(&*a)));
    }

    /// <summary>
    /// The stride is 24 bytes, the size of three doubles, which matches asDblArray reading a point
    /// as consecutive doubles. Index 2 on a base of 4096 gives 4144.
    /// </summary>
    internal static unsafe OdGePoint3d* PointArrayItemPtr(PointArray* a, int arrayIndex)
    {
        return (OdGePoint3d*)(checked(24 * (nint)arrayIndex + *(nint*)(&*a)));
    }

    /// <summary>
    /// Returns the first id's address with no offset.
    /// </summary>
    internal static unsafe OdDbObjectId* ObjectIdArrayData(NativeSelectionSet* a)
    {
        return (OdDbObjectId*)(*(nint*)(&*a));
    }

    internal static unsafe OdGePoint3d* PointArrayData(PointArray* a)
    {
        return (OdGePoint3d*)(*(nint*)(&*a));
    }

    /// <summary>
    /// Uses the same 16-byte step back to the header as the other BufferOf helpers.
    /// </summary>
    internal static unsafe PointArray.Buffer* PointArrayBuffer(PointArray* a)
    {
        return (PointArray.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TestFlag(int nFlags, int flag)
    {
        // The result is true if any bit of flag is set in nFlags. With nFlags 5 and flag 6 it
        // returns true, because bit 4 overlaps, even though bit 2 is clear.
        return (nFlags & flag) != 0;
    }

    internal static void SetFlag(ref int nFlags, int flag, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bAdd)
    {
        if (bAdd)
        {
            nFlags |= flag;
        }
        else
        {
            // Clearing with the complement of flag removes every bit in flag and leaves all other
            // bits unchanged. For example, 7 with flag 2 becomes 5.
            nFlags &= ~flag;
        }
    }

    /// <summary>
    /// The header is found 16 bytes below the data pointer, and IncrementHandleRefCount then works
    /// on this header.
    /// </summary>
    internal static unsafe HandleBufferRef.Buffer* HandleBufferOf(HandleBufferRef* a)
    {
        return (HandleBufferRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    /// <summary>
    /// Adds one to the int at offset 0 of the header. Each Increment...RefCount method in this
    /// class does the same for its own buffer type.
    /// </summary>
    internal static unsafe void IncrementHandleRefCount(HandleBufferRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    internal static unsafe void IncrementHlRefCount(HlBufferRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    /// <summary>
    /// Both arguments are discarded, so no count is written.
    /// </summary>
    internal static unsafe void SetStubArrayCount(OdDbStub** a, int b)
    {
    }

    internal static unsafe HlBufferRef.Buffer* HlBufferOf(HlBufferRef* a)
    {
        return (HlBufferRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    /// <summary>
    /// Returns the stored pointer as is, without any header offset.
    /// </summary>
    internal static unsafe OdResBuf* ResBufData(ResBufRef* a)
    {
        return (OdResBuf*)(*(nint*)(&*a));
    }

    internal static unsafe double* asDblArray(OdGeVector3d* vec)
    {
        return (double*)vec;
    }

    /// <summary>
    /// The reverse of asDblArray for vectors: the doubles at vec are viewed as a vector in place.
    /// </summary>
    internal static unsafe OdGeVector3d* asVec3d(double* vec)
    {
        return (OdGeVector3d*)vec;
    }

    /// <summary>
    /// Passes etl the header address, 16 bytes below the data, which is the same address HnBufferOf
    /// returns.
    /// </summary>
    internal static unsafe void ReleaseHn(HnBufferRef* a)
    {
        etl((HnBufferRef.Buffer*)(checked(*(nint*)(&*a) - 16)));
    }

    internal static unsafe HnBufferRef.Buffer* HnBufferOf(HnBufferRef* a)
    {
        return (HnBufferRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe DsdEntryRef.Buffer* DsdEntryBufferOf(DsdEntryRef* a)
    {
        return (DsdEntryRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe void IncrementHnRefCount(HnBufferRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    internal static unsafe void IncrementDsdEntryRefCount(DsdEntryRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    /// <summary>
    /// glt is skipped when pObject is null, and the call still counts as completed. If glt throws,
    /// completed stays false, so the finally block calls delete on pObject before the exception
    /// continues. On normal return the finally does nothing.
    /// </summary>
    internal static unsafe void ReleaseOdString(OdString* pObject)
    {
        var completed = false;
        try
        {
            if (pObject != null)
            {
                glt(pObject);
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(pObject, pObject);
            }
        }
    }

    /// <summary>
    /// Same guard pattern as ReleaseOdString, calling gls with the entry alone.
    /// </summary>
    internal static unsafe void ReleaseDsdEntry(GcPlDSDEntry* pObject)
    {
        var completed = false;
        try
        {
            if (pObject != null)
            {
                gls(pObject);
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(pObject, pObject);
            }
        }
    }

    /// <summary>
    /// Calls ggk directly, with no null check and no try/finally.
    /// </summary>
    internal static unsafe void ReleaseOdStringRef(OdString* pObject)
    {
        ggk(pObject);
    }

    /// <summary>
    /// Always false. IsNotSupportedAlt, ReturnFalseIntPtr, ReturnFalseInt and the other no-argument
    /// bool helpers are likewise constant false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNotSupported()
    {
        return false;
    }

    /// <summary>
    /// ggk always runs. Bit 0 of b alone decides whether the memory is then deleted: b = 1 or 3
    /// deletes, and b = 0 or 2 does not. The same address is returned either way.
    /// ReleasePlotFactory, ReleasePlotProperties, ReleaseXmlAttribute and ReleasePlotProperty
    /// follow this pattern.
    /// </summary>
    internal static unsafe void* ReleaseOdStringAndFree(OdString* a, uint b)
    {
        ggk(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// Calls eux only when the target is non-null. value is passed on unchecked. If eux throws, the
    /// finally deletes pObject and the exception propagates.
    /// </summary>
    internal static unsafe void AssignOdString(OdString* pObject, OdString* value)
    {
        var completed = false;
        try
        {
            if (pObject != null)
            {
                eux(pObject, value);
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(pObject, pObject);
            }
        }
    }

    /// <summary>
    /// Uses the same guarded two-argument form as AssignOdString, with gls as the assigning call.
    /// </summary>
    internal static unsafe void AssignDsdEntry(GcPlDSDEntry* pObject, GcPlDSDEntry* value)
    {
        var completed = false;
        try
        {
            if (pObject != null)
            {
                gls(pObject, value);
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(pObject, pObject);
            }
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNotSupportedAlt()
    {
        return false;
    }

    /// <summary>
    /// Calls glt and returns the pointer it was given, so it can be used inline.
    /// </summary>
    internal static unsafe OdString* RetainOdString(OdString* a)
    {
        glt(a);
        return a;
    }

    /// <summary>
    /// evk(a) is stored first and evj(a) is evaluated inside the call, so evk runs before evj. Both
    /// results are then passed to evf with a. GetDsdEntrySecond and GetDsdEntryFirst expose these
    /// two calls singly.
    /// </summary>
    internal static unsafe void SwapDsdEntries(DsdEntryRef* a)
    {
        var src = evk(a);
        evf(a, evj(a), src);
    }

    internal static unsafe GcPlDSDEntry* GetDsdEntryFirst(DsdEntryRef* a)
    {
        return evj(a);
    }

    internal static unsafe GcPlDSDEntry* GetDsdEntrySecond(DsdEntryRef* a)
    {
        return evk(a);
    }

    /// <summary>
    /// Raw data pointer from the slot, as opposed to the values evj and evk return.
    /// </summary>
    internal static unsafe GcPlDSDEntry* GetDsdEntryData(DsdEntryRef* a)
    {
        return (GcPlDSDEntry*)(*(nint*)(&*a));
    }

    /// <summary>
    /// Passes the block as its OdGeEntity2d base to gmf.
    /// </summary>
    internal static unsafe void ReleaseBoundBlock2d(OdGeBoundBlock2d* a)
    {
        gmf((OdGeEntity2d*)a);
    }

    internal static unsafe HqBufferRef.Buffer* HqBufferOf(HqBufferRef* a)
    {
        return (HqBufferRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe void IncrementHqRefCount(HqBufferRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    /// <summary>
    /// Does nothing with either argument. ReleaseCharPtr below is likewise empty.
    /// </summary>
    internal static unsafe void ReleaseCharArray(char** objects, int numObjects)
    {
    }

    internal static unsafe void ReleaseCharPtr(char** pObject)
    {
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNullCharArray()
    {
        return false;
    }

    /// <summary>
    /// Copies the pointer value, not the characters, so both slots then refer to the same text.
    /// value is dereferenced without a check whenever pObject is non-null.
    /// </summary>
    internal static unsafe void AssignCharPtr(char** pObject, char** value)
    {
        if (pObject != null)
        {
            *(nint*)(&*pObject) = *(nint*)(&*value);
        }
    }

    internal static unsafe HtBufferRef.Buffer* HtBufferOf(HtBufferRef* a)
    {
        return (HtBufferRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe void IncrementHtRefCount(HtBufferRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ReturnFalseIntPtr()
    {
        return false;
    }

    /// <summary>
    /// Same guarded assign-with-cleanup pattern as AssignOdString, using gmi.
    /// </summary>
    internal static unsafe void AssignPlotConfigInfo(GcPlPlotConfigInfo* pObject, GcPlPlotConfigInfo* value)
    {
        var completed = false;
        try
        {
            if (pObject != null)
            {
                gmi(pObject, value);
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(pObject, pObject);
            }
        }
    }

    internal static unsafe void* ReleasePlotFactory(GcPlPlotFactory* a, uint b)
    {
        gmr(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// Returns the raw page info pointer held in the handle's first field.
    /// </summary>
    internal static unsafe GcPlPlotPageInfo* GetPlotPageInfoData(PlotPageInfoHandle* a)
    {
        return (GcPlPlotPageInfo*)(*(nint*)(&*a));
    }

    /// <summary>
    /// A thin wrapper over odrxAlloc. Memory from it belongs to odrxFree, reached through
    /// FreeRxMemory or the other three identical Free wrappers in this class.
    /// </summary>
    internal static unsafe void* AllocRxMemory(ulong s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void FreeRxMemory(void* p)
    {
        odrxFree(p);
    }

    /// <summary>
    /// Stores the raw pointer and ignores objMod. This code changes no reference count, and any
    /// pointer already in the slot is overwritten.
    /// </summary>
    internal static unsafe PlotPageInfoHandle* SetPlotPageInfoHandle(PlotPageInfoHandle* a, GcPlPlotPageInfo* pObject, OdRxObjMod objMod)
    {
        *(nint*)(&*a) = (nint)pObject;
        return a;
    }

    /// <summary>
    /// The address of the reference slot itself is cast and passed to gnm, not the pointer stored
    /// in it.
    /// </summary>
    internal static unsafe void ReleasePlotPageInfo(PlotPageInfoRef* a)
    {
        gnm((GcPlPlotPageInfo*)a);
    }

    /// <summary>
    /// Wraps the native progress pointer without copying and casts the native plot type to the
    /// managed enum by numeric value, so both enums must share values. A new PlotReactorManager is
    /// created for this event and passed as sender. The reactor a is not read.
    /// </summary>
    internal static unsafe void RaiseBeginPlot(NordaRia.PlottingServices.CPlotReactor* a, GcPlPlotProgress* pPlotProgress, GcPlPlotReactor.PlotType type)
    {
        var ptr = new System.IntPtr((void*)pPlotProgress);
        var args = new NordaRia.PlottingServices.BeginPlotEventArgs(new NordaRia.PlottingServices.PlotProgress(ptr, false), (NordaRia.PlottingServices.PlotType)type);
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_BeginPlot(manager, args);
    }

    /// <summary>
    /// new string over a char pointer reads up to the first null character, and a null pointer
    /// yields an empty string, so a missing document or file name arrives as "".
    /// </summary>
    internal static unsafe void RaiseBeginDocument(NordaRia.PlottingServices.CPlotReactor* a, GcPlPlotInfo* plotInfo, char* pDocname, int nCopies, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bPlotToFile, char* pFilename)
    {
        var docName = new string(pDocname);
        var fileName = new string(pFilename);
        var ptr = new System.IntPtr((void*)plotInfo);
        var args = new NordaRia.PlottingServices.BeginDocumentEventArgs(new NordaRia.PlottingServices.PlotInfo(ptr, false), docName, nCopies, bPlotToFile, fileName);
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_BeginDocument(manager, args);
    }

    /// <summary>
    /// Both native pointers are wrapped as they are, and the page and plot info share the false
    /// flag that the other wrappers here also use.
    /// </summary>
    internal static unsafe void RaiseBeginPage(NordaRia.PlottingServices.CPlotReactor* a, GcPlPlotPageInfo* pageInfo, GcPlPlotInfo* plotInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bLastPage)
    {
        var pageInfoPtr = new System.IntPtr((void*)pageInfo);
        var plotInfoPtr = new System.IntPtr((void*)plotInfo);
        var value = new NordaRia.PlottingServices.PlotInfo(plotInfoPtr, false);
        var args = new NordaRia.PlottingServices.BeginPageEventArgs(new NordaRia.PlottingServices.PlotPageInfo(pageInfoPtr, false), value, bLastPage);
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_BeginPage(manager, args);
    }

    /// <summary>
    /// The sheet cancel status is passed through by its numeric value.
    /// </summary>
    internal static unsafe void RaiseEndPage(NordaRia.PlottingServices.CPlotReactor* a, GcPlPlotProgress.SheetCancelStatus status)
    {
        var args = new NordaRia.PlottingServices.EndPageEventArgs((NordaRia.PlottingServices.SheetCancelStatus)status);
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_EndPage(manager, args);
    }

    /// <summary>
    /// The same numeric cast as RaiseEndPage, here for the document-level cancel status.
    /// </summary>
    internal static unsafe void RaiseEndDocument(NordaRia.PlottingServices.CPlotReactor* a, GcPlPlotProgress.PlotCancelStatus status)
    {
        var args = new NordaRia.PlottingServices.EndDocumentEventArgs((NordaRia.PlottingServices.PlotCancelStatus)status);
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_EndDocument(manager, args);
    }

    internal static unsafe void RaiseEndPlot(NordaRia.PlottingServices.CPlotReactor* a, GcPlPlotProgress.PlotCancelStatus status)
    {
        var args = new NordaRia.PlottingServices.EndPlotEventArgs((NordaRia.PlottingServices.PlotCancelStatus)status);
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_EndPlot(manager, args);
    }

    /// <summary>
    /// Carries no data. Handlers get a plain EventArgs and a fresh manager as sender, as
    /// RaisePageCancelled does.
    /// </summary>
    internal static unsafe void RaisePlotCancelled(NordaRia.PlottingServices.CPlotReactor* a)
    {
        var args = new System.EventArgs();
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_PlotCancelled(manager, args);
    }

    internal static unsafe void RaisePageCancelled(NordaRia.PlottingServices.CPlotReactor* a)
    {
        var args = new System.EventArgs();
        var manager = new NordaRia.PlottingServices.PlotReactorManager();
        manager.raise_PageCancelled(manager, args);
    }

    /// <summary>
    /// Reads the pointer and then zeroes the slot, handing ownership to the caller. A second call
    /// returns null.
    /// </summary>
    internal static unsafe NordaRia.PlottingServices.CPlotReactor* TakePlotReactorHandle(PlotReactorHandle* a)
    {
        var result = *(nint*)(&*a);
        *(nint*)(&*a) = 0;
        return (NordaRia.PlottingServices.CPlotReactor*)result;
    }

    internal static unsafe void* AllocRxBlock(ulong s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void FreeRxBlock(void* p)
    {
        odrxFree(p);
    }

    /// <summary>
    /// Overwrites the slot without reading the old pointer, and objMod is unused.
    /// </summary>
    internal static unsafe PlotReactorHandle* SetPlotReactorHandle(PlotReactorHandle* a, NordaRia.PlottingServices.CPlotReactor* pObject, OdRxObjMod objMod)
    {
        *(nint*)(&*a) = (nint)pObject;
        return a;
    }

    internal static unsafe void* ReleasePlotProperties(GcDMMEPlotProperties* a, uint b)
    {
        fbp(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// Returns the stored int pointer, and IntBufferOf finds its header 16 bytes below that
    /// address.
    /// </summary>
    internal static unsafe int* GetIntPointer(IntPointerRef* a)
    {
        return (int*)(*(nint*)(&*a));
    }

    internal static unsafe IntPointerRef.Buffer* IntBufferOf(IntPointerRef* a)
    {
        return (IntPointerRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe void IncrementIntRefCount(IntPointerRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    /// <summary>
    /// Both empty-bodied: neither the array nor the single value is touched.
    /// </summary>
    internal static unsafe void ReleaseIntArray(int* objects, int numObjects)
    {
    }

    internal static unsafe void ReleaseIntValue(int* pObject)
    {
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ReturnFalseInt()
    {
        return false;
    }

    /// <summary>
    /// Copies the int value, skipping the copy only when the target is null. value must point to a
    /// readable int.
    /// </summary>
    internal static unsafe void AssignInt(int* pObject, int* value)
    {
        if (pObject != null)
        {
            *pObject = *value;
        }
    }

    internal static unsafe GcDMMEPlotProperty* GetPlotPropertyData(AllocationHeader* a)
    {
        return (GcDMMEPlotProperty*)(*(nint*)(&*a));
    }

    /// <summary>
    /// Delegates to ezq. ResetPlotPropertyRef calls ezq first as well.
    /// </summary>
    internal static unsafe GcDMMEPlotProperty* GetPlotPropertyItem(AllocationHeader* a)
    {
        return ezq(a);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNotPresentFlag()
    {
        return false;
    }

    internal static unsafe void IncrementIkRefCount(IkBufferRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    /// <summary>
    /// Uses fag inside the same completed-flag guard as AssignOdString.
    /// </summary>
    internal static unsafe void AssignPlotProperty(GcDMMEPlotProperty* pObject, GcDMMEPlotProperty* value)
    {
        var completed = false;
        try
        {
            if (pObject != null)
            {
                fag(pObject, value);
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(pObject, pObject);
            }
        }
    }

    internal static unsafe GcDMMEPlotProperty* GetPlotPropertyPtr(AllocationHeader* a)
    {
        return kjj(a);
    }

    /// <summary>
    /// ezq runs before kjj, and both results go to ezp with a. Then a is returned for chaining.
    /// ResetWideStringRef has the same shape with fax, kjl and faw.
    /// </summary>
    internal static unsafe AllocationHeader* ResetPlotPropertyRef(AllocationHeader* a)
    {
        var src = ezq(a);
        ezp(a, kjj(a), src);
        return a;
    }

    internal static unsafe GcDMMWideString* GetWideStringData(WideStringRef* a)
    {
        return (GcDMMWideString*)(*(nint*)(&*a));
    }

    internal static unsafe GcDMMWideString* GetWideStringItem(WideStringRef* a)
    {
        return fax(a);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ReturnFalseWide()
    {
        return false;
    }

    /// <summary>
    /// Guarded assign with fbg, and it deletes pObject if fbg throws.
    /// </summary>
    internal static unsafe void AssignWideString(GcDMMWideString* pObject, GcDMMWideString* value)
    {
        var completed = false;
        try
        {
            if (pObject != null)
            {
                fbg(pObject, value);
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(pObject, pObject);
            }
        }
    }

    internal static unsafe GcDMMWideString* GetWideStringPtr(WideStringRef* a)
    {
        return kjl(a);
    }

    internal static unsafe WideStringRef* ResetWideStringRef(WideStringRef* a)
    {
        var src = fax(a);
        faw(a, kjl(a), src);
        return a;
    }

    internal static unsafe void IncrementPlotPropertyRefCount(AllocationHeader.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    internal static unsafe void* ReleaseXmlAttribute(GcDMMXMLAttribute* a, uint b)
    {
        fbv(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// Calls fbv but never frees the memory. ReleaseXmlAttribute adds the bit-0 delete on top.
    /// </summary>
    internal static unsafe void DestroyXmlAttribute(GcDMMXMLAttribute* pObject)
    {
        fbv(pObject);
    }

    internal static unsafe IkBufferRef.Buffer* IkBufferOf(IkBufferRef* a)
    {
        return (IkBufferRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe void* ReleasePlotProperty(GcDMMEPlotProperty* a, uint b)
    {
        fcc(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// fcc alone, without the conditional delete of ReleasePlotProperty.
    /// </summary>
    internal static unsafe void DestroyPlotProperty(GcDMMEPlotProperty* pObject)
    {
        fcc(pObject);
    }

    internal static unsafe AllocationHeader.Buffer* PlotPropertyBufferOf(AllocationHeader* a)
    {
        return (AllocationHeader.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe void FreePlotPropertyBuffer(AllocationHeader* a)
    {
        // The header pointer, 16 bytes below the data, is passed, matching how PlotPropertyBufferOf locates
        // it.
        fcg((AllocationHeader.Buffer*)(checked(*(nint*)(&*a) - 16)));
    }

    internal static unsafe void IncrementWideStringRefCount(WideStringRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    /// <summary>
    /// Null pointers are skipped, so passing null is a no-op.
    /// </summary>
    internal static unsafe void FreeWideChars(char* pwsz)
    {
        if (pwsz != null)
        {
            gih((void*)pwsz);
        }
    }

    internal static unsafe WideStringRef.Buffer* WideStringBufferOf(WideStringRef* a)
    {
        return (WideStringRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    /// <summary>
    /// The flags are the int stored at the very start of the node.
    /// </summary>
    internal static unsafe int GetNodeFlags(GcDMMNode* a)
    {
        return *(int*)(&*a);
    }

    /// <summary>
    /// Allocates a handle whose target is null, so the slot holds a valid handle before any
    /// publisher exists. SetPublisherHandle fills it in later, and GetPublisherFromHandle returns
    /// null until then.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe PublisherHandle* AllocPublisherHandle(PublisherHandle* a)
    {
        var handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(nint*)(&*a) = handle;
        return a;
    }

    /// <summary>
    /// Frees the handle and clears the slot. Any later Set or Get on this slot throws at the IntPtr
    /// cast.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreePublisherHandle(PublisherHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Free();
        *(nint*)(&*a) = 0;
    }

    /// <summary>
    /// Retargets the existing handle and needs AllocPublisherHandle to have run first.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe PublisherHandle* SetPublisherHandle(PublisherHandle* a, NordaRia.Publishing.Publisher t)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        handle.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe NordaRia.Publishing.Publisher GetPublisherFromHandle(PublisherHandle* a)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var handle = (System.Runtime.InteropServices.GCHandle)value;
        return (NordaRia.Publishing.Publisher)handle.Target;
    }

    /// <summary>
    /// Same take-and-clear transfer as TakePlotReactorHandle, so only the first call after a set
    /// gets the pointer.
    /// </summary>
    internal static unsafe NordaRia.Publishing.MgDwfMetadataManagerReactor* TakeMetadataReactorHandle(MetadataReactorHandle* a)
    {
        var result = *(nint*)(&*a);
        *(nint*)(&*a) = 0;
        return (NordaRia.Publishing.MgDwfMetadataManagerReactor*)result;
    }

    internal static unsafe void* AllocMetadataBlock(ulong s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void FreeMetadataBlock(void* p)
    {
        odrxFree(p);
    }

    /// <summary>
    /// Plain pointer store, with objMod ignored.
    /// </summary>
    internal static unsafe MetadataReactorHandle* SetMetadataReactorHandle(MetadataReactorHandle* a, NordaRia.Publishing.MgDwfMetadataManagerReactor* pObject, OdRxObjMod objMod)
    {
        *(nint*)(&*a) = (nint)pObject;
        return a;
    }

    internal static unsafe void OnSheetBegin(GcDMMReactor* a, GcDMMSheetReactorInfo* pInfo)
    {
        // The reactor finds its Publisher through its handle slot; the args carry the host's data.
        var publisher = PublisherOf(a);
        publisher.raise_BeginSheet(publisher, SheetEventArgs(pInfo));
    }

    /// <summary>
    /// Builds the args from pInfo and raises BeginEntity on the publisher. OnEntityEnd builds its
    /// args the same way.
    /// </summary>
    internal static unsafe void OnEntityBegin(GcDMMReactor* a, GcDMMEntityReactorInfo* pInfo)
    {
        var publisher = PublisherOf(a);
        publisher.raise_BeginEntity(publisher, EntityEventArgs(pInfo));
    }

    internal static unsafe void OnEntityEnd(GcDMMReactor* a, GcDMMEntityReactorInfo* pInfo)
    {
        var publisher = PublisherOf(a);
        publisher.raise_EndEntity(publisher, EntityEventArgs(pInfo));
    }

    /// <summary>
    /// The sheet-end counterpart of OnSheetBegin, using the same args builder.
    /// </summary>
    internal static unsafe void OnSheetEnd(GcDMMReactor* a, GcDMMSheetReactorInfo* pInfo)
    {
        var publisher = PublisherOf(a);
        publisher.raise_EndSheet(publisher, SheetEventArgs(pInfo));
    }

    internal static unsafe GcDMMResourceInfo* GetResourceInfoData(ResourceInfoRef* a)
    {
        return (GcDMMResourceInfo*)(*(nint*)(&*a));
    }

    /// <summary>
    /// The header is 16 bytes below the data address, as for the other buffers.
    /// </summary>
    internal static unsafe ResourceInfoRef.Buffer* ResourceInfoBufferOf(ResourceInfoRef* a)
    {
        return (ResourceInfoRef.Buffer*)(checked(*(nint*)(&*a) - 16));
    }

    internal static unsafe void IncrementResourceInfoRefCount(ResourceInfoRef.Buffer* a)
    {
        (*(int*)(&*a))++;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ReturnFalseResource()
    {
        return false;
    }

    /// <summary>
    /// Calls fft on the object and returns the same pointer.
    /// </summary>
    internal static unsafe GcadCertCRC* ResetCertCrc(GcadCertCRC* a)
    {
        fft(a);
        return a;
    }

    /// <summary>
    /// a is unused, and the call starts the managed Application. CleanUpApplication is its
    /// counterpart.
    /// </summary>
    internal static unsafe void InitializeApplication(ApMgModule* a)
    {
        NordaRia.ApplicationServices.Application.Initialize();
    }

    internal static unsafe void CleanUpApplication(ApMgModule* a)
    {
        NordaRia.ApplicationServices.Application.CleanUp();
    }

    /// <summary>
    /// The module is created once and cached in cim. Only that first successful call converts
    /// *hModule through fgc and zeroes the caller's slot, and later calls return the cache and
    /// leave hModule untouched. If fgc yields null, the next call tries again with whatever the
    /// slot holds.
    /// </summary>
    internal static unsafe OdRxModule* odrxCreateModuleObject(HINSTANCE__** hModule)
    {
        if (cim == null)
        {
            cim = (OdRxModule*)fgc(*(nint*)hModule);
            *(nint*)hModule = 0;
        }
        return cim;
    }

    /// <summary>
    /// Writes fixed constants into all four outputs, and none of the pointers is checked.
    /// </summary>
    internal static unsafe void odrxGetAPIVersion(int* nMajorVersion, int* nMinorVersion, int* nMajorBuildVersion, int* nMinorBuildVersion)
    {
        *nMajorVersion = 3;
        *nMinorVersion = 5;
        *nMajorBuildVersion = 0;
        *nMinorBuildVersion = 0;
    }

    internal static unsafe void* AllocRxBuffer(ulong s)
    {
        return odrxAlloc(s);
    }

    internal static unsafe void FreeRxBuffer(void* p)
    {
        odrxFree(p);
    }

    internal static unsafe void ReleaseApMgModule(ApMgModule* a)
    {
        gfc((OdRxObject*)a);
    }

    internal static unsafe void ReleaseRxObjectRef(RxObjectRef* a)
    {
        gfc((OdRxObject*)a);
    }

    internal static unsafe OdRxModule* GetRxModule(OdRxModule* a)
    {
        return a;
    }

    internal static unsafe void ReleaseRxModule(OdRxModule* a)
    {
        gfc((OdRxObject*)a);
    }

    /// <summary>
    /// The one value compared here goes to AfxThrowMemoryException. Every other hr, success codes
    /// included, is passed to AfxThrowOleException, so callers should only call this with a failure
    /// code.
    /// </summary>
    internal static void ThrowOnHResult(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// The wrapper's address is used directly as the Win32 critical section, and 0 is returned
    /// regardless.
    /// </summary>
    internal static unsafe int DeleteComCriticalSection(ATL.CComCriticalSection* a)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
        return 0;
    }

    /// <summary>
    /// SysStringByteLen gives the BSTR's length in bytes, and SysAllocStringByteLen copies exactly
    /// that many bytes into a new BSTR. "ab" is 4 bytes and comes back as a new 4-byte BSTR. The
    /// caller owns the copy and frees it with SysFreeString. A null BSTR returns null with no
    /// allocation.
    /// </summary>
    internal static unsafe char* ConvertComBstrToChars(ATL.CComBSTR* a)
    {
        var bstr = (ulong)(*(nint*)(&*a));
        if (bstr == 0)
        {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen((char*)bstr));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsComBstrNull(ATL.CComBSTR* a)
    {
        return *(nint*)(&*a) == 0;
    }

    /// <summary>
    /// VariantCopy clears the destination before copying and returns its HRESULT unchanged.
    /// </summary>
    internal static unsafe int CopyComVariant(ATL.CComVariant* a, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)a, pSrc);
    }

    /// <summary>
    /// Copies the first pointer-sized field of span into a and returns a for chained assignment.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CFileTimeSpan* AssignCFileTimeSpan(ATL.CFileTimeSpan* a, ATL.CFileTimeSpan* span)
    {
        *(nint*)(&*a) = *(nint*)(&*span);
        return a;
    }

    /// <summary>
    /// Returns 0 without any further work.
    /// </summary>
    internal static int _AfxInitManaged()
    {
        return 0;
    }
}
