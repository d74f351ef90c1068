using System;
using NordaRia.Runtime;

namespace NordaRia.Windows
{
    /// <summary>
    /// A host window by its handle, usable as the owner of a Windows Forms dialog.
    /// </summary>
    public class Window : DisposableWrapper, System.Windows.Forms.IWin32Window
    {
        internal unsafe Window(HWND__* hwnd, bool autoDelete) : base(new IntPtr(hwnd), autoDelete)
        {
        }

        public IntPtr Handle
        {
            get { return UnmanagedObject; }
        }
    }
}
