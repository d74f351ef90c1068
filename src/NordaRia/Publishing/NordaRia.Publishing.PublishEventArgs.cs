using System;
using NordaRia.PlottingServices;

namespace NordaRia.Publishing
{
	/// <summary>
	/// Event data of the job-wide publishing events: the job's logger.
	/// </summary>
	public class PublishEventArgs : EventArgs
	{
		PlotLogger m_plotlogger;

		internal PublishEventArgs(PlotLogger plotlogger)
		{
			m_plotlogger = plotlogger;
		}

		public PlotLogger PlotLogger
		{
			get
			{
				return m_plotlogger;
			}
		}
	}

	/// <summary>
	/// Event data raised at the start and end of a sheet's metadata.
	/// </summary>
	public class PublishSheetEventArgs : EventArgs
	{
		PlotLogger m_plotlogger;
		String m_uniquesheetid;

		internal PublishSheetEventArgs(PlotLogger plotlogger, String uniquesheetid)
		{
			m_plotlogger = plotlogger;
			m_uniquesheetid = uniquesheetid;
		}

		public PlotLogger PlotLogger
		{
			get
			{
				return m_plotlogger;
			}
		}

		public String UniqueSheetId
		{
			get
			{
				return m_uniquesheetid;
			}
		}
	}

	/// <summary>
	/// Event data raised when the publish options are set up: the sheet list they apply to.
	/// </summary>
	public class PublishUIEventArgs : EventArgs
	{
		DsdData m_dsddata;

		internal PublishUIEventArgs(DsdData dsddata)
		{
			m_dsddata = dsddata;
		}

		public DsdData DsdData
		{
			get
			{
				return m_dsddata;
			}
		}
	}

	public partial class PublishEntityEventArgs
	{
		/// <summary>
		/// The host's entity info that the args were raised with; there is no null check.
		/// </summary>
		unsafe internal GcDMMEntityReactorInfo* GetImpObj()
		{
			return (GcDMMEntityReactorInfo*)m_pDMMEntityReactorInfo.ToPointer();
		}
	}
}
