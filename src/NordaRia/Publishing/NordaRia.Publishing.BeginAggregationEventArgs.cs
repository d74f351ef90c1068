/*
 * Event arguments for the start of aggregation, holding a password, a file name, a PlotLogger and
 * a native aggregation-info pointer, each fixed at construction. Get-only properties return the
 * stored values, including null from the parameterless constructor.
 */
using System;

namespace NordaRia.Publishing
{
	public class BeginAggregationEventArgs : EventArgs
	{
		String m_dwfpassword;
		String m_dwffilename;
		NordaRia.PlottingServices.PlotLogger m_plotlogger;
		IntPtr m_pPublishAggregationInfo;

		unsafe internal BeginAggregationEventArgs()
		{
			m_dwfpassword = null;
			m_dwffilename = null;
			m_plotlogger = null;
			m_pPublishAggregationInfo = IntPtr.Zero;
		}

		/// <summary>
		/// Arguments are stored without checks; the parameter order differs from the field order,
		/// with the pointer coming first.
		/// </summary>
		internal BeginAggregationEventArgs(IntPtr publishAggregationInfo,
											   String dwfpassword,
											   String dwffilename,
											   NordaRia.PlottingServices.PlotLogger plotlogger)
		{
			m_dwfpassword = dwfpassword;
			m_dwffilename = dwffilename;
			m_plotlogger = plotlogger;
			m_pPublishAggregationInfo = publishAggregationInfo;
		}

		public void AddGlobalPropertyRange(EPlotProperty properties)
		{
		}

		public void AddGlobalResourceRange(EPlotResource resources)
		{
		}

		public String DwfPassword
		{
			get
			{
				return m_dwfpassword;
			}
		}

		public String DwfFileName
		{
			get
			{
				return m_dwffilename;
			}
		}
		public NordaRia.PlottingServices.PlotLogger PlotLogger
		{
			get
			{
				return m_plotlogger;
			}
		}

	}
}
