/*
 * Holds one GCHandle as a raw 64-bit value in native memory. DuplicateHandle allocates a second,
 * independent normal handle to the same object, so source and target must each be freed through
 * FreeHandle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass, DebugInfoInPDB, MiscellaneousBits(65)]
internal struct GcHandleCell
{
	private long handle;

	[SpecialName]
	public unsafe static void DuplicateHandle(GcHandleCell* target, GcHandleCell* source)
	{
		GCHandle original = GCHandle.FromIntPtr(new IntPtr(*(long*)source));
		IntPtr copy = GCHandle.ToIntPtr(GCHandle.Alloc(original.Target));
		*(long*)target = copy.ToInt64();
	}

	[SpecialName]
	public unsafe static void FreeHandle(GcHandleCell* target)
	{
		Module1.DestroyGcHandleCell(target);
	}
}
