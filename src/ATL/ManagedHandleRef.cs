/*
 * Mirrors an 8-byte native object holding one 64-bit handle value. Copying and disposal pass raw
 * pointers straight to Module1 routines, so the struct holds no logic of its own.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64)]
	internal struct ManagedHandleRef
	{
		private long handle;

		[SpecialName]
		public unsafe static void CopyHandle(ManagedHandleRef* target, ManagedHandleRef* source)
		{
			Module1.CopyManagedHandleRef(target, source);
		}

		[SpecialName]
		public unsafe static void DisposeHandle(ManagedHandleRef* target)
		{
			Module1.ReleaseManagedHandleRef(target);
		}
	}
}
