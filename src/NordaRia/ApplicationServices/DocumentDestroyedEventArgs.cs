/*
 * Read-only event data holding one file name, kept exactly as passed to the internal constructor,
 * with null or empty values unchanged.
 */
using System;

namespace NordaRia.ApplicationServices
{
    public sealed class DocumentDestroyedEventArgs : EventArgs
    {
        internal DocumentDestroyedEventArgs(String filename)
        {
            this.m_filename = filename;
        }
        private String m_filename;
        public String FileName
        {
            get
            {
                return this.m_filename;
            }
        }
    }
}
