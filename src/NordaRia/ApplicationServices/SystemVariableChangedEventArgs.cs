using System;

namespace NordaRia.ApplicationServices
{
    /// <summary>The name of the system variable that changed.</summary>
    public sealed class SystemVariableChangedEventArgs : EventArgs
    {
        private String m_name;
        internal SystemVariableChangedEventArgs(String name)
        {
            this.m_name = name;
        }
        public String Name
        {
            get { return this.m_name; }
        }
    }
}
