/*
 * Event arguments announcing a publish job, like the background variant but also carrying a
 * PlotLogger. DSD data, logger, background flag and a native begin-job pointer are fixed at
 * construction and read through get-only properties.
 */
using System;
using System.Collections;

namespace NordaRia.Publishing
{
	public class AboutToBeginPublishingEventArgs : EventArgs
	{
		NordaRia.PlottingServices.DsdData m_dsddata;
		NordaRia.PlottingServices.PlotLogger m_plotlogger;
		bool m_jobwillpublishinbackground;
		IntPtr m_pPublishBeginJobInfo;
		/// <summary>
		/// Builds an empty instance: both references null, flag false, pointer zero.
		/// </summary>
		unsafe internal AboutToBeginPublishingEventArgs()
		{
			m_dsddata = null;
			m_plotlogger = null;
			m_jobwillpublishinbackground = false;
			m_pPublishBeginJobInfo = IntPtr.Zero;
		}

		/// <summary>
		/// Copies every argument into its field unchanged; null references are accepted and later
		/// come back as null from the properties.
		/// </summary>
		internal AboutToBeginPublishingEventArgs(NordaRia.PlottingServices.DsdData dsddata,
											   IntPtr publishBeginJobInfo,
											   NordaRia.PlottingServices.PlotLogger plotlogger,
											   [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool jobwillpublishinbackground)
		{
			m_dsddata = dsddata;
			m_plotlogger = plotlogger;
			m_jobwillpublishinbackground = jobwillpublishinbackground;
			m_pPublishBeginJobInfo = publishBeginJobInfo;
		}

		public IDictionaryEnumerator ReadPrivateSection(String sectionName)
		{
			return null;
		}

		public void WritePrivateSection(String sectionName,
						IDictionaryEnumerator data)
		{
		}

		public NordaRia.PlottingServices.PlotLogger PlotLogger
		{
			get
			{
				return m_plotlogger;
			}
		}
		public bool JobWillPublishInBackground
		{
			// The result marshals as a one-byte boolean.
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return m_jobwillpublishinbackground;
			}
		}
		public NordaRia.PlottingServices.DsdData DsdData
		{
			get
			{
				return m_dsddata;
			}
		}
	}
}
