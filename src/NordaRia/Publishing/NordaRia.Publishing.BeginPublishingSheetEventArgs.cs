/*
 * Event arguments for the start of one sheet, holding a PlotLogger, a DsdEntry and a unique id
 * string that are set at construction and exposed read-only.
 */
using System;

namespace NordaRia.Publishing
{
	public class BeginPublishingSheetEventArgs : EventArgs
	{
		NordaRia.PlottingServices.PlotLogger m_plotlogger;
		NordaRia.PlottingServices.DsdEntry m_dsdentry;
		String m_uniqueid;

		/// <summary>
		/// Every field starts null, so all three properties return null on this instance.
		/// </summary>
		internal BeginPublishingSheetEventArgs()
		{
			m_plotlogger = null;
			m_dsdentry = null;
			m_uniqueid = null;
		}

		internal BeginPublishingSheetEventArgs(NordaRia.PlottingServices.PlotLogger plotlogger,
											   NordaRia.PlottingServices.DsdEntry dsdentry,
												String uniqueid)
		{
			m_plotlogger = plotlogger;
			m_dsdentry = dsdentry;
			m_uniqueid = uniqueid;
		}
		public NordaRia.PlottingServices.PlotLogger PlotLogger
		{
			get
			{
				return m_plotlogger;
			}
		}

		public String UniqueId
		{
			get
			{
				return m_uniqueid;
			}
		}

		public NordaRia.PlottingServices.DsdEntry DsdEntry
		{
			get
			{
				return m_dsdentry;
			}
		}
	}
}
