/*
 * Declares plotting status codes, bit sets for custom-size results and page-setup merge changes,
 * and device, sheet and preview kinds. It also declares delegate types for document, page and plot
 * begin and end events and for cancel events. Enums whose members are powers of two are combined
 * and tested bitwise; the rest are single codes.
 */
using System;

namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Results run from 0 to 4 plus three negative codes from -1 to -3, so a check for values of 0
	/// or more excludes NoPlotYet, PlottingMessage and DwfFilePlotted.
	/// </summary>
	public enum AppPlotStatus
	{
		NoPlotYet = -1,
		PlotStart = 0,
		ViewPlotLog = 1,
		PlotSuccessful = 2,
		PlotHadErrors = 3,
		PlotHadSystemError = 4,
		DwfFilePlotted = -3,
		PlottingMessage = -2,
	}
	public delegate void BeginDocumentEventHandler(object sender, BeginDocumentEventArgs e);
	public delegate void BeginPageEventHandler(object sender, BeginPageEventArgs e);
	public delegate void BeginPlotEventHandler(object sender, BeginPlotEventArgs e);
	/// <summary>
	/// Possible is 0, so no bit is set. PmpFileReadOnly and PmpDirReadOnly share the value 8, so a
	/// mask test for either also matches the other. Exception (256) is listed last but its value
	/// falls between SizeTooBig and UnknownErrPC3File.
	/// </summary>
	public enum CustomSizeResults
	{
		Possible = 0,
		MustCreatePC3 = 1,
		RotationRequired = 2,
		PC3DirReadOnly = 4,
		PmpFileReadOnly = 8,
		PmpDirReadOnly = 8,
		PmpDirMissing = 16,
		UnknownErrPmpDir = 32,
		PC3FileReadOnly = 64,
		SizeTooBig = 128,
		UnknownErrPC3File = 512,
		UnknownErrPmpFile = 1024,
		WidthAndHeightMustBePositive = 4096,
		DeviceLoadFailed = 8192,
		Exception = 256,
	}
	public enum DeviceType
	{
		Uninitialized = -1,
		SystemPrinter = 0,
		PC3File = 1,
		OneOffConfig = 2,
	}
	public delegate void EndDocumentEventHandler(object sender, EndDocumentEventArgs e);
	public delegate void EndPageEventHandler(object sender, EndPageEventArgs e);
	public delegate void EndPlotEventHandler(object sender, EndPlotEventArgs e);
	public enum MatchingPolicy
	{
		MatchDisabled = 1,
		MatchEnabled = 2,
		MatchEnabledCustom = 3,
		MatchEnabledTemporaryCustom = 4,
	}
	/// <summary>
	/// Each member after NoChanges is a distinct bit from 1 to 4194304, so PlotPaperSize |
	/// PlotRotation is 4 + 512 = 516, and NoChanges (0) means no bit is set.
	/// </summary>
	public enum MergeStatus
	{
		NoChanges = 0,
		PlotConfigurationName = 1,
		PlotPaperMargins = 2,
		PlotPaperSize = 4,
		CanonicalMediaName = 8,
		PlotOrigin = 16,
		PlotPaperUnits = 32,
		PlotViewportBorders = 64,
		PlotPlotStyles = 128,
		ShowPlotStyles = 256,
		PlotRotation = 512,
		PlotCentered = 1024,
		PlotHidden = 2048,
		ShadePlot = 4096,
		ShadePlotResLevel = 8192,
		ShadePlotCustomDpi = 16384,
		PlotType = 32768,
		PlotWindowArea = 65536,
		PlotViewName = 131072,
		Scale = 262144,
		CurrentStyleSheet = 524288,
		ScaleLineWeights = 1048576,
		PrintLineWeights = 2097152,
		DrawViewportsFirst = 4194304,
	}
	/// <summary>
	/// This delegate and PlotCancelledEventHandler take a plain EventArgs, which carries no data.
	/// </summary>
	public delegate void PageCancelledEventHandler(object sender, EventArgs e);
	public enum PlotCancelStatus
	{
		Continue = 0,
		CanceledByCaller = 1,
		CanceledByCancelAllButton = 2,
		/// <summary>
		/// CancelStatusCount equals the number of members before it, as MessageCount (10) does for
		/// PlotMessageIndex.
		/// </summary>
		CancelStatusCount = 3,
	}
	public delegate void PlotCancelledEventHandler(object sender, EventArgs e);
	public enum PlotMessageIndex
	{
		DialogTitle = 0,
		SheetName = 1,
		SheetNameToolTip = 2,
		Status = 3,
		SheetProgressCaption = 4,
		SheetSetProgressCaption = 5,
		MessageCanceling = 6,
		MessageCancelingCurrent = 7,
		CancelSheetButtonMessage = 8,
		CancelJobButtonMessage = 9,
		MessageCount = 10,
	}
	public enum PlotToFileCapability
	{
		NoPlotToFile = 0,
		PlotToFileAllowed = 1,
		MustPlotToFile = 2,
	}
	public enum PlotType
	{
		Plot = 0,
		Preview = 1,
		BackgroundPackaging = 2,
		BackgroundPlot = 3,
	}
	public enum PreviewEndPlotStatus
	{
		Normal = 0,
		Plot = 1,
		Cancel = 2,
		Next = 3,
		Previous = 4,
	}
	public enum PreviewEngineFlags
	{
		Plot = 1,
		NextSheet = 2,
		PreviousSheet = 4,
	}
	public enum ProcessPlotState
	{
		NotPlotting = 0,
		ForegroundPlotting = 1,
		BackgroundPlotting = 2,
	}
	public enum RefreshCode
	{
		All = 0,
		RefreshDevicesList = 1,
		RefreshStyleList = 2,
		RefreshSystemDevicesList = 3,
		RefreshPC3DevicesList = 4,
	}
	public enum SheetCancelStatus
	{
		Continue = 0,
		CanceledByCancelButton = 1,
		CanceledByCancelAllButton = 2,
		CanceledByCaller = 3,
	}
	public enum SheetType
	{
		SingleDwf = 0,
		MultiDwf = 1,
		OriginalDevice = 2,
		SingleDwfx = 3,
		MultiDwfx = 4,
		SinglePdf = 5,
		MultiPdf = 6,
	}
	public enum StdConfiguration
	{
		NoneDevice = 0,
		DefaultWindowsSysPrinter = 1,
		Dwf6ePlot = 2,
		DwfEplotOptForPlotting = 3,
		DwfEplotOptForViewing = 4,
		PublishToWebDwf = 5,
		PublishToWebJpg = 6,
		PublishToWebPng = 7,
		DWFxePlot = 8,
		PublishToWebDWFx = 9,
	}
}
