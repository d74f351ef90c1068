/*
 * Wraps a native plot-factory pointer. The constructor throws ArgumentNullException for a zero
 * pointer, and GetImpObj casts the stored pointer back to the native type.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	[Wrapper("GcPlPlotFactory")]
	public sealed class PlotFactory : DisposableWrapper
	{
		unsafe internal PlotFactory(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
			bool success = false;
			try
			{
				if (unmanagedPointer.ToPointer() == null)
					throw new System.ArgumentNullException();

				success = true;
			}
			finally
			{
				// Runs only when the null check threw, disposing the base object that was already
				// built before the exception leaves.
				if (!success)
					Dispose(true);
			}
		}
		unsafe internal GcPlPlotFactory* GetImpObj()
		{
			return (GcPlPlotFactory*)UnmanagedObject.ToPointer();
		}
	}
}
