/*
 * Defines status bar enums for default panes, bubble icon types and the reasons a tray-item bubble
 * window closes, plus handler signatures for status bar mouse-down and bubble-closed events.
 */
namespace NordaRia.Windows
{
	/// <summary>
	/// Numbered 0 through 24 in sequence with All last.
	/// </summary>
	public enum DefaultPane
	{
		ModeMacro = 0,
		CursorCoordinates = 1,
		Snap = 2,
		Grid = 3,
		Ortho = 4,
		Polar = 5,
		ObjectTrack = 6,
		LineWeight = 7,
		PaperModel = 8,
		Paper = 9,
		Model = 10,
		ObjectSnap = 11,
		Float = 12,
		Table = 13,
		Spacer = 14,
		ViewportMaximizePrevious = 15,
		ViewportMaximize = 16,
		ViewportMaximizeNext = 17,
		DynamicInput = 18,
		DynamicUcs = 19,
		LayoutModelIcons = 20,
		ModelIcon = 21,
		LayoutIcon = 22,
		LayoutMoreIcon = 23,
		All = 24,
	}

	/// <summary>
	/// None is zero, so an IconType field that was never set reads as None.
	/// </summary>
	public enum IconType
	{
		None = 0,
		Information = 1,
		Critical = 2,
		Warning = 3,
	}

	/// <summary>
	/// FailedToCreate is zero, so a close reason that was never assigned reads as FailedToCreate,
	/// not as an unknown value.
	/// </summary>
	public enum TrayItemBubbleWindowCloseReason
	{
		FailedToCreate = 0,
		NoIcons = 1,
		NoNotifications = 2,
		ClosedByUser = 3,
		TimedOut = 4,
		HyperlinkClicked = 5,
		DocumentDeactivated = 6,
	}

	public delegate void StatusBarMouseDownEventHandler(object sender, StatusBarMouseDownEventArgs e);

	public delegate void TrayItemBubbleWindowClosedEventHandler(object sender, TrayItemBubbleWindowClosedEventArgs e);
}
