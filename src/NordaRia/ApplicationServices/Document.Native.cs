using System;

namespace NordaRia.ApplicationServices
{
    public sealed partial class Document
    {
        internal unsafe Document(GcApDocument* doc) : base(new IntPtr(doc), false)
        {
        }

        public NordaRia.EditorInput.Editor Editor
        {
            get
            {
                // One editor per document, made on first use, as the graphics manager is.
                if (m_editor == null)
                {
                    m_editor = new NordaRia.EditorInput.Editor(this);
                }
                return m_editor;
            }
        }
    }
}
