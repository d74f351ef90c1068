using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// A window message before the host dispatches it; a handler that sets Handled keeps it from
    /// being dispatched.
    /// </summary>
    public sealed class PreTranslateMessageEventArgs : EventArgs
    {
        private Message m_message;
        private bool m_handled;
        internal PreTranslateMessageEventArgs(Message message)
        {
            this.m_message = message;
        }
        public Message Message
        {
            get { return this.m_message; }
        }
        public bool Handled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_handled; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { this.m_handled = value; }
        }
    }
}
