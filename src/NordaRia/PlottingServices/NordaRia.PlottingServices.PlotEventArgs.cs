using System;
using System.Runtime.InteropServices;

namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Event data for the start of a plot job; the values are fixed at construction.
	/// </summary>
	public sealed class BeginPlotEventArgs : EventArgs
	{
		PlotProgress m_plotProgress;
		PlotType m_plotType;

		internal BeginPlotEventArgs(PlotProgress plotProgress, PlotType plotType)
		{
			m_plotProgress = plotProgress;
			m_plotType = plotType;
		}

		public PlotProgress PlotProgress
		{
			get
			{
				return m_plotProgress;
			}
		}

		public PlotType PlotType
		{
			get
			{
				return m_plotType;
			}
		}
	}

	/// <summary>
	/// Event data for the start of a document: what is plotted, how many copies and where to.
	/// </summary>
	public sealed class BeginDocumentEventArgs : EventArgs
	{
		PlotInfo m_plotInfo;
		String m_documentName;
		int m_copies;
		bool m_plotToFile;
		String m_fileName;

		internal BeginDocumentEventArgs(PlotInfo plotInfo, String documentName, int copies, [MarshalAs(UnmanagedType.U1)] bool plotToFile, String fileName)
		{
			m_plotInfo = plotInfo;
			m_documentName = documentName;
			m_copies = copies;
			m_plotToFile = plotToFile;
			m_fileName = fileName;
		}

		public PlotInfo PlotInfo
		{
			get
			{
				return m_plotInfo;
			}
		}

		public String DocumentName
		{
			get
			{
				return m_documentName;
			}
		}

		public int Copies
		{
			get
			{
				return m_copies;
			}
		}

		public bool PlotToFile
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_plotToFile;
			}
		}

		/// <summary>
		/// Empty, not null, when the job does not plot to a file.
		/// </summary>
		public String FileName
		{
			get
			{
				return m_fileName;
			}
		}
	}

	/// <summary>
	/// Event data for the start of a page; LastPage is set on the job's final page.
	/// </summary>
	public sealed class BeginPageEventArgs : EventArgs
	{
		PlotPageInfo m_plotPageInfo;
		PlotInfo m_plotInfo;
		bool m_lastPage;

		internal BeginPageEventArgs(PlotPageInfo plotPageInfo, PlotInfo plotInfo, [MarshalAs(UnmanagedType.U1)] bool lastPage)
		{
			m_plotPageInfo = plotPageInfo;
			m_plotInfo = plotInfo;
			m_lastPage = lastPage;
		}

		public PlotPageInfo PlotPageInfo
		{
			get
			{
				return m_plotPageInfo;
			}
		}

		public PlotInfo PlotInfo
		{
			get
			{
				return m_plotInfo;
			}
		}

		public bool LastPage
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_lastPage;
			}
		}
	}

	/// <summary>
	/// Event data for the end of a page: Continue unless the page was cancelled.
	/// </summary>
	public sealed class EndPageEventArgs : EventArgs
	{
		SheetCancelStatus m_status;

		internal EndPageEventArgs(SheetCancelStatus status)
		{
			m_status = status;
		}

		public SheetCancelStatus Status
		{
			get
			{
				return m_status;
			}
		}
	}

	/// <summary>
	/// Event data for the end of a document: Continue unless the job was cancelled.
	/// </summary>
	public sealed class EndDocumentEventArgs : EventArgs
	{
		PlotCancelStatus m_status;

		internal EndDocumentEventArgs(PlotCancelStatus status)
		{
			m_status = status;
		}

		public PlotCancelStatus Status
		{
			get
			{
				return m_status;
			}
		}
	}

	/// <summary>
	/// Event data for the end of a plot job: Continue unless the job was cancelled.
	/// </summary>
	public sealed class EndPlotEventArgs : EventArgs
	{
		PlotCancelStatus m_status;

		internal EndPlotEventArgs(PlotCancelStatus status)
		{
			m_status = status;
		}

		public PlotCancelStatus Status
		{
			get
			{
				return m_status;
			}
		}
	}
}
