/*
 * Event data carrying one boolean fixed at construction. The internal constructor limits creation
 * to this assembly, and the U1 marshaling treats the value as a one-byte bool.
 */
using System;
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
	public sealed class DocumentActivationChangedEventArgs : EventArgs
	{
		internal DocumentActivationChangedEventArgs([MarshalAs(UnmanagedType.U1)] bool newvalue)
		{
			m_newvalue = newvalue;
		}

		private bool m_newvalue;
        public bool NewValue
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_newvalue;
            }
        }
    }
}
