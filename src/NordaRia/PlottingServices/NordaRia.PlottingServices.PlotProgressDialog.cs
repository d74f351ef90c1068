/*
 * Wraps a native progress-dialog pointer and rejects a zero pointer at construction, disposing the
 * partly built wrapper in that case. GetImpObj casts the stored pointer back to the native type.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	[Wrapper("PlotProgressDialog")]
	public sealed partial class PlotProgressDialog : PlotProgress
	{
		unsafe internal GcPlPlotProgressDialog* GetImpObj()
		{
			return (GcPlPlotProgressDialog*)UnmanagedObject.ToPointer();
		}
		unsafe internal PlotProgressDialog(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
			bool success = false;
			try
			{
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
		/// <summary>
		/// Routes deletion of the native object to Destroy.
		/// </summary>
		protected sealed override void DeleteUnmanagedObject()
		{
			Destroy();
		}
	}
}
