/*
 * Mirrors a 24-byte native layout; Assign hands both the target and source pointers straight to
 * native code.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct GcDMMWideString
{
	private long m_pData;

	public static unsafe void Assign(GcDMMWideString* target, GcDMMWideString* source)
	{
		NativeMethods.AssignWideString(target, source);
	}
}
