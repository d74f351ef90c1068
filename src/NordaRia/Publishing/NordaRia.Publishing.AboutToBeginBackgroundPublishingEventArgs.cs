/*
 * Event arguments announcing a publish job, carrying DSD data, a native job-info pointer and
 * whether the job runs in the background. The values are fixed at construction and read through
 * get-only properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using NordaRia.Publishing;

namespace NordaRia.Publishing
{
	public class AboutToBeginBackgroundPublishingEventArgs : EventArgs
	{
		PlottingServices.DsdData m_dsddata;
		bool m_jobwillpublishinbackground;
		IntPtr m_pPublishBeforeJobInfo;
		
		/// <summary>
		/// Builds an empty instance with null DsdData, a false background flag and a zero pointer.
		/// </summary>
		unsafe internal AboutToBeginBackgroundPublishingEventArgs()
		{
			m_dsddata = null;
			m_jobwillpublishinbackground = false;
			m_pPublishBeforeJobInfo = IntPtr.Zero;
		}
		/// <summary>
		/// Stores each argument as given, with no null checks.
		/// </summary>
		internal AboutToBeginBackgroundPublishingEventArgs(NordaRia.PlottingServices.DsdData dsddata,
														   System.IntPtr publishBeforeJobInfo,
														   [MarshalAs(UnmanagedType.U1)] bool jobwillpublishinbackground)
		{
			m_dsddata = dsddata;
			m_jobwillpublishinbackground = jobwillpublishinbackground;
			m_pPublishBeforeJobInfo = publishBeforeJobInfo;
		}
		public IDictionaryEnumerator ReadPrivateSection(String sectionName)
		{
			return null;
		}
		public void WritePrivateSection(String sectionName,
						System.Collections.IDictionaryEnumerator data)
		{
		}

		public bool JobWillPublishInBackground
		{
			// Marshals the getter's result as a one-byte boolean.
			[return: MarshalAs(UnmanagedType.U1)]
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
