using System;

namespace NordaRia.ApplicationServices
{
    /// <summary>The name of the system variable about to change.</summary>
    public sealed class SystemVariableChangingEventArgs : EventArgs
    {
        private String m_name;
        internal SystemVariableChangingEventArgs(String name)
        {
            this.m_name = name;
        }
        public String Name
        {
            get { return this.m_name; }
        }
    }
}
