using System;
using System.Runtime.InteropServices;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	/// <summary>
	/// The host's progress object of a plot job; PlotProgressDialog derives from it.
	/// </summary>
	[Wrapper("GcPlPlotProgress")]
	public class PlotProgress : DisposableWrapper
	{
		internal PlotProgress(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}
	}

	public sealed partial class PlotProgressDialog
	{
		/// <summary>
		/// Deletes the native dialog; DeleteUnmanagedObject releases it through here.
		/// </summary>
		unsafe public void Destroy()
		{
			Module1.delete((void*)GetImpObj());
		}
	}

	/// <summary>
	/// The host's description of what one plot of a layout is.
	/// </summary>
	[Wrapper("GcPlPlotInfo")]
	public sealed class PlotInfo : DisposableWrapper
	{
		internal PlotInfo(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}
	}

	/// <summary>
	/// The host's data of one page being plotted.
	/// </summary>
	[Wrapper("GcPlPlotPageInfo")]
	public sealed class PlotPageInfo : DisposableWrapper
	{
		internal PlotPageInfo(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}
	}

	/// <summary>
	/// The host's sheet list of a publish job.
	/// </summary>
	[Wrapper("GcPlDSDData")]
	public sealed class DsdData : DisposableWrapper
	{
		internal DsdData(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}
	}

	/// <summary>
	/// One sheet of a publish job's sheet list.
	/// </summary>
	[Wrapper("GcPlDSDEntry")]
	public sealed class DsdEntry : DisposableWrapper
	{
		internal DsdEntry(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}
	}

	/// <summary>
	/// The host's log of a plot or publish job.
	/// </summary>
	[Wrapper("GcPlPlotLogger")]
	public sealed class PlotLogger : DisposableWrapper
	{
		internal PlotLogger(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}
	}
}
