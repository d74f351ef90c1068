/*
 * An ICollection whose operations, the four window arrangement methods, GetEnumerator, Count and
 * CopyTo, each throw NordaRia.Runtime.Exception with ErrorStatus.InvalidInput; only IsSynchronized
 * and SyncRoot return a value.
 */
using System;
using System.Collections;
using NordaRia.Runtime;
using Exception = NordaRia.Runtime.Exception;

namespace NordaRia.ApplicationServices
{
    public sealed class DocumentWindowCollection : ICollection
    {
        public void ArrangeIcons()
        {
            throw new Exception(ErrorStatus.InvalidInput);
        }

        public void TileVertically()
        {
            throw new Exception(ErrorStatus.InvalidInput);
        }

        public void TileHorizontally()
        {
            throw new Exception(ErrorStatus.InvalidInput);
        }

        public void Cascade()
        {
            throw new Exception(ErrorStatus.InvalidInput);
        }

        public IEnumerator GetEnumerator()
        {
            throw new Exception(ErrorStatus.InvalidInput);
        }

        /// <summary>
        /// Returning false claims no thread safety, so callers must do their own locking.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public int Count
        {
            get
            {
                throw new Exception(ErrorStatus.InvalidInput);
            }
        }

        /// <summary>
        /// SyncRoot is null, so lock(SyncRoot) throws ArgumentNullException; a caller that needs a
        /// lock must use another object.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return null;
            }
        }

        public void CopyTo(Array array, int index)
        {
            throw new Exception(ErrorStatus.InvalidInput);
        }
    }
}
