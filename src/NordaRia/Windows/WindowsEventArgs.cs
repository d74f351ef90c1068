using System;

namespace NordaRia.Windows
{
    // The event data of the palette and status bar delegates. No class of this assembly raises
    // these events, so they carry nothing.
    public sealed class PaletteActivatedEventArgs : EventArgs { }
    public sealed class PaletteAddContextMenuEventArgs : EventArgs { }
    public sealed class PalettePersistEventArgs : EventArgs { }
    public sealed class PaletteSetHelpEventArgs : EventArgs { }
    public sealed class PaletteSetMoveEventArgs : EventArgs { }
    public sealed class PaletteShowDockBarEventArgs : EventArgs { }
    public sealed class PaletteSetSizeEventArgs : EventArgs { }
    public sealed class PaletteSetStateEventArgs : EventArgs { }
    public sealed class StatusBarMouseDownEventArgs : EventArgs { }
    public sealed class TrayItemBubbleWindowClosedEventArgs : EventArgs { }
}
