/*
 * Wraps a native plot-info-validator pointer as a runtime object; GetImpObj casts the pointer
 * back, and the constructor refuses a zero pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace NordaRia.PlottingServices
{
	public sealed class PlotInfoValidator : NordaRia.Runtime.RXObject
	{
		unsafe internal GcPlPlotInfoValidator* GetImpObj()
		{
			return (GcPlPlotInfoValidator*)UnmanagedObject.ToPointer();
		}
		unsafe internal PlotInfoValidator(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
			bool success = false;
			try
			{
				// A zero pointer throws here, and the finally block disposes before the exception
				// propagates.
				if (unmanagedPointer.ToPointer() == null)
					throw new ArgumentNullException();

				success = true;
			}
			finally
			{
				if (!success)
					Dispose(true);
			}
		}
	}
}
