/*
 * Stores a GCHandle's IntPtr as a 64-bit integer. CloneHandle reads the source handle's target
 * object and wraps it in a newly allocated normal handle, so releasing one slot leaves the other's
 * handle valid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass, DebugInfoInPDB, MiscellaneousBits(65)]
internal struct GcHandleSlot
{
	private long handle;

	[SpecialName]
	public unsafe static void CloneHandle(GcHandleSlot* target, GcHandleSlot* source)
	{
		GCHandle original = GCHandle.FromIntPtr(new IntPtr(*(long*)source));
		IntPtr copy = GCHandle.ToIntPtr(GCHandle.Alloc(original.Target));
		*(long*)target = copy.ToInt64();
	}

	[SpecialName]
	public unsafe static void ReleaseHandle(GcHandleSlot* target)
	{
		Module1.DestroyGcHandleSlot(target);
	}
}
