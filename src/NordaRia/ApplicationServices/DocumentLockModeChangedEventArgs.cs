using System;

namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// A lock mode change that happened: the document, its mode before and now and the global
    /// command involved, all fixed at construction.
    /// </summary>
    public sealed class DocumentLockModeChangedEventArgs : EventArgs
    {
        private Document m_document;
        private DocumentLockMode m_oldMode;
        private DocumentLockMode m_currentMode;
        private String m_globalcommandname;
        internal DocumentLockModeChangedEventArgs(Document document, DocumentLockMode oldMode, DocumentLockMode currentMode, String globalcommandname)
        {
            this.m_document = document;
            this.m_oldMode = oldMode;
            this.m_currentMode = currentMode;
            this.m_globalcommandname = globalcommandname;
        }
        public Document Document
        {
            get { return this.m_document; }
        }
        public DocumentLockMode OldMode
        {
            get { return this.m_oldMode; }
        }
        public DocumentLockMode CurrentMode
        {
            get { return this.m_currentMode; }
        }
        public String GlobalCommandName
        {
            get { return this.m_globalcommandname; }
        }
    }
}
