/*
 * Read-only event data pairing a global command name with a Document. The internal constructor
 * stores both without checks, so null arguments come back as null from GlobalCommandName and
 * Document.
 */
using System;

namespace NordaRia.ApplicationServices
{
    public sealed class DocumentLockModeChangeVetoedEventArgs : EventArgs
    {
        private String m_globalcommandname;
        private Document m_document;
        internal DocumentLockModeChangeVetoedEventArgs(String globalcommandname, Document document)
        {
            this.m_globalcommandname = globalcommandname;
            this.m_document = document;
        }
        public String GlobalCommandName
        {
            get
            {
                return this.m_globalcommandname;
            }
        }
        public Document Document
        {
            get
            {
                return this.m_document;
            }
        }
    }
}
