/*
 * Mirrors an 8-byte native layout holding one address, which FreeBlock hands to native code for
 * release.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AllocationHeader
{
	private long m_pData;

	public static unsafe void FreeBlock(AllocationHeader* block)
	{
		// Frees from 16 bytes below the stored address, so a stored value of 1040 frees 1024.
		NativeMethods.FreeMemory(block->m_pData - 16L);
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Buffer
	{
		private int m_nRefCounter;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct reallocator
	{
		private long m_pBuffer;
	}
}
