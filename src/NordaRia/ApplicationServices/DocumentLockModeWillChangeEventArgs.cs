using System;

namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// A lock mode change about to happen: the document, its mode now, the mode asked for and the
    /// global command asking, all fixed at construction.
    /// </summary>
    public sealed class DocumentLockModeWillChangeEventArgs : EventArgs
    {
        private Document m_document;
        private DocumentLockMode m_currentMode;
        private DocumentLockMode m_newMode;
        private String m_globalcommandname;
        internal DocumentLockModeWillChangeEventArgs(Document document, DocumentLockMode currentMode, DocumentLockMode newMode, String globalcommandname)
        {
            this.m_document = document;
            this.m_currentMode = currentMode;
            this.m_newMode = newMode;
            this.m_globalcommandname = globalcommandname;
        }
        public Document Document
        {
            get { return this.m_document; }
        }
        public DocumentLockMode CurrentMode
        {
            get { return this.m_currentMode; }
        }
        public DocumentLockMode NewMode
        {
            get { return this.m_newMode; }
        }
        public String GlobalCommandName
        {
            get { return this.m_globalcommandname; }
        }
    }
}
