using System;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
using Exception = NordaRia.Runtime.Exception;

namespace NordaRia.ApplicationServices
{
    public sealed partial class Document
    {
        /// <summary>
        /// The document's database, or null when the host has none for it (a closed document).
        /// </summary>
        internal unsafe NordaRia.DatabaseServices.Database TryGetDatabase()
        {
            IntPtr db = new IntPtr(NativeMethods.gcdbDocumentDatabase(GetImpObj()));
            return db == IntPtr.Zero ? null : new NordaRia.DatabaseServices.Database(db, false);
        }

        /// <summary>
        /// The host takes the lock or vetoes it; a vetoed lock throws with the host's status. The
        /// lock is held until the returned DocumentLock is disposed.
        /// </summary>
        public unsafe DocumentLock LockDocument(DocumentLockMode lockMode, string globalCommandName, string localCommandName, [MarshalAs(UnmanagedType.U1)] bool promptIfFails)
        {
            fixed (char* global = globalCommandName)
            fixed (char* local = localCommandName)
            {
                Interop.Check(NativeMethods.gcDocManagerLockDocument(GetImpObj(), (int)lockMode, global, local, promptIfFails));
            }
            return new DocumentLock(this);
        }

        /// <summary>
        /// With includeMyLocks the mode counts the locks taken through LockDocument; without it,
        /// only the lock of the command running in the document.
        /// </summary>
        public unsafe DocumentLockMode LockMode([MarshalAs(UnmanagedType.U1)] bool includeMyLocks)
        {
            return (DocumentLockMode)NativeMethods.gcDocManagerLockMode(GetImpObj(), includeMyLocks);
        }

        /// <summary>
        /// Finds the native document behind the host's COM document and releases the reference
        /// FromAcadDocument took; the wrapper is the document manager's one.
        /// </summary>
        internal static unsafe Document FromAcadDocumentWorker(IUnknown* acadDocument)
        {
            GcApDocument* doc = NativeMethods.gcDocManagerDocumentFromCom(acadDocument);
            Marshal.Release(new IntPtr(acadDocument));
            if (doc == null)
            {
                throw new Exception(ErrorStatus.InvalidInput);
            }
            return Application.DocumentManager.LookupDocument(doc);
        }

        /// <summary>
        /// A new wrapper over the transaction manager of the document's database on every read; it
        /// never deletes the host's manager.
        /// </summary>
        public unsafe TransactionManager TransactionManager
        {
            get { return new TransactionManager(new IntPtr(NativeMethods.gcdbTransactionManager(GetImpObj())), false); }
        }
    }
}
