/*
 * A 32-byte native-layout struct. ReleaseTabInfo reinterprets its address as a ManagedHandleRef
 * pointer, so the release routine works on its first 8 bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ATL;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass, DebugInfoInPDB, MiscellaneousBits(65)]
internal struct CMFCRestoredTabInfo
{
	private long data;

	[SpecialName]
	public unsafe static void ReleaseTabInfo(CMFCRestoredTabInfo* target)
	{
		Module1.ReleaseManagedHandleRef((ManagedHandleRef*)target);
	}
}
