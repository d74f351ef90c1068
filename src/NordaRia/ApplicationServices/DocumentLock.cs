/*
 * A disposable object tied to one Document. Dispose, Dispose(bool) with either argument, and
 * ReleaseLock all end in DisposeFromGlobalCommandEnd, so every release path runs the same step.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
    public sealed partial class DocumentLock : IDisposable
    {
        private void ReleaseLock()
        {
            DisposeFromGlobalCommandEnd();
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeFromGlobalCommandEnd();
                return;
            }
            DisposeFromGlobalCommandEnd();
        }

        public void Dispose()
        {
            Dispose(true);
            // Disposal has already run, so SuppressFinalize keeps any finalizer from running it
            // again.
            GC.SuppressFinalize(this);
        }

        private Document m_pDoc;

        internal DocumentLock(Document documentToBeLocked)
        {
            m_pDoc = documentToBeLocked;
        }
    }
}
