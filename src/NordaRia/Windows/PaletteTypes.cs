/*
 * Defines the enums and event delegates used by palette sets: dock sides, style options, title bar
 * placement, pane styles and state-event indices. Each delegate takes a sender and an
 * event-argument object.
 */
using System;

namespace NordaRia.Windows
{
	/// <summary>
	/// Each side is its own bit, from 0x1000 up to 0x8000, so sides can be combined with bitwise
	/// OR; None sets no bit.
	/// </summary>
	public enum DockSides
	{
		None = 0,
		Left = 4096,
		Top = 8192,
		Right = 16384,
		Bottom = 32768,
	}

	/// <summary>
	/// Every value is a single bit, so styles can be OR-ed together; 1 and 256 are not assigned.
	/// </summary>
	public enum PaletteSetStyles
	{
		ShowAutoHideButton = 2,
		ShowPropertiesMenu = 4,
		ShowCloseButton = 8,
		NameEditable = 16,
		Snappable = 32,
		ShowTabForSingle = 64,
		UsePaletteNameAsTitleForSingle = 128,
		SingleRowDock = 512,
		Notify = 1024,
	}

	public enum PaletteSetTitleBarLocation
	{
		Left = 0,
		Right = 1,
	}

	/// <summary>
	/// Every value is a single bit from 1 to 32, so pane styles can be combined.
	/// </summary>
	public enum PaneStyles
	{
		NoBorders = 1,
		PopOut = 2,
		Stretch = 4,
		Normal = 8,
		Command = 16,
		PopUp = 32,
	}

	public enum StateEventIndex
	{
		Hide = 0,
		Show = 1,
		ThemeChange = 4,
	}

	public delegate void PaletteActivatedEventHandler(object sender, PaletteActivatedEventArgs e);

	public delegate void PaletteAddContextMenuEventHandler(object sender, PaletteAddContextMenuEventArgs e);

	public delegate void PalettePersistEventHandler(object sender, PalettePersistEventArgs e);

	public delegate void PaletteSetDestroyEventHandler(object sender, EventArgs e);

	public delegate void PaletteSetHelpEventHandler(object sender, PaletteSetHelpEventArgs e);

	public delegate void PaletteSetMoveEventHandler(object sender, PaletteSetMoveEventArgs e);

	public delegate void PaletteSetShowDockBarEventHandler(object sender, PaletteShowDockBarEventArgs e);

	public delegate void PaletteSetSizeEventHandler(object sender, PaletteSetSizeEventArgs e);

	public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);

	public delegate void PaletteSetTitleBarLocationChangeEventHandler(object sender, EventArgs e);
}
