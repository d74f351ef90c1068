using System;

namespace NordaRia.ApplicationServices
{
    public sealed partial class TransactionManager
    {
        /// <summary>
        /// The host opens a transaction in the manager's database; disposing the AppTransaction
        /// ends it.
        /// </summary>
        public unsafe NordaRia.DatabaseServices.Transaction StartTransaction()
        {
            IntPtr ptr = new IntPtr(NativeMethods.gcdbStartTransaction(GetImpObj()));
            return new AppTransaction(ptr, true, this);
        }
    }
}
