/*
 * Wraps native transaction objects: AppTransaction keeps the TransactionManager wrapper that
 * created it, and its TransactionManager property hands back a fresh wrapper around that manager's
 * native pointer, read through GetImpObj.
 */
using System;
using NordaRia.DatabaseServices;
using NordaRia.Runtime;

namespace NordaRia.ApplicationServices {
  public sealed class AppTransaction : NordaRia.DatabaseServices.Transaction {
    TransactionManager m_mgr;

    protected internal AppTransaction(IntPtr unmanagedPointer, bool autoDelete,
      TransactionManager mgr) : base(unmanagedPointer, autoDelete) {
      // Stays true if anything before it throws, so the finally block disposes the half-built
      // wrapper.
      var disposingOnException = true;
      try {
        m_mgr = mgr;
        disposingOnException = false;
      }
      finally {
        if (disposingOnException)
          Dispose(true);
      }
    }

    public unsafe override NordaRia.DatabaseServices.TransactionManager TransactionManager {
      get {
        var ptr = new System.IntPtr(m_mgr.GetImpObj());
        // Each read makes a new wrapper, with false as its second argument.
        return new TransactionManager(ptr, false);
      }
    }
  }

 // Wrapper class for GcTransactionManager

  [Wrapper("GcTransactionManager")]
  public sealed partial class TransactionManager : NordaRia.DatabaseServices.TransactionManager {
    internal TransactionManager(IntPtr unmanagedObject, bool bAutoDelete) : base(unmanagedObject, bAutoDelete) {
    }

    internal unsafe OdTransactionManager *GetImpObj() {
      return (OdTransactionManager *)UnmanagedObject.ToPointer();
    }
  }
}
