using System;
using System.Collections.Generic;

namespace NordaRia.ApplicationServices
{
    public sealed partial class DocumentCollection
    {
        private readonly Dictionary<IntPtr, Document> m_documents = new Dictionary<IntPtr, Document>();

        internal DocumentCollection()
        {
        }

        /// <summary>
        /// The one wrapper of a native document, made the first time it is looked up. A null
        /// document gives null.
        /// </summary>
        internal unsafe Document LookupDocument(GcApDocument* pDoc)
        {
            if (pDoc == null)
            {
                return null;
            }
            var key = new IntPtr(pDoc);
            Document doc;
            if (!m_documents.TryGetValue(key, out doc))
            {
                doc = Document.Create(pDoc);
                m_documents.Add(key, doc);
            }
            return doc;
        }

        public unsafe Document MdiActiveDocument
        {
            get { return LookupDocument(NativeMethods.gcDocManagerCurDocument()); }
        }
    }
}
