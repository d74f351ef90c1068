namespace NordaRia.ApplicationServices
{
    public sealed partial class DocumentLock
    {
        /// <summary>
        /// Hands the lock back to the host once; later calls find no document and do nothing.
        /// </summary>
        internal unsafe void DisposeFromGlobalCommandEnd()
        {
            if (m_pDoc == null)
            {
                return;
            }
            NordaRia.Runtime.Interop.Check(NativeMethods.gcDocManagerUnlockDocument(m_pDoc.GetImpObj()));
            m_pDoc = null;
        }
    }
}
