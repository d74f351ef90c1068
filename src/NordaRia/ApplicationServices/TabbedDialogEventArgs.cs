using System;
using System.Windows.Forms;

namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// A tabbed dialog opening: AddTab hands a page to its tab manager, which is only valid during
    /// the event.
    /// </summary>
    public sealed class TabbedDialogEventArgs : EventArgs
    {
        private unsafe CGdUiTabExtensionManager* m_pTabMgr;
        internal unsafe TabbedDialogEventArgs(CGdUiTabExtensionManager* pTabMgr)
        {
            this.m_pTabMgr = pTabMgr;
        }
        public unsafe void AddTab(String name, Control page)
        {
            fixed (char* tabName = name)
            {
                NativeMethods.gcuiAddTab(m_pTabMgr, tabName, (HWND__*)page.Handle.ToPointer());
            }
        }
    }
}
