/*
 * Read-only event data holding one Document. The internal constructor stores it unchecked, so a
 * null document is returned as null.
 */
using System;

namespace NordaRia.ApplicationServices
{
    public sealed class DocumentCollectionEventArgs : EventArgs
    {
        private Document m_document;
        internal DocumentCollectionEventArgs(Document doc)
        {
            this.m_document = doc;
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
