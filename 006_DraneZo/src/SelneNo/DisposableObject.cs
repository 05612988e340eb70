/*
 * Base class for one-time disposal: Dispose runs the unmanaged hook, then the managed hook, and
 * marks the object disposed. Subclasses override the two hooks and call CheckDispose before they
 * use their resources.
 */
using System;

namespace SelneNo
{
    [Serializable]
    internal class DisposableObject : IDisposable
    {
        #region fields
        private bool disposed;  
        #endregion

        #region constructors
        public DisposableObject()
        {
        } 
        #endregion

        #region properties
        public bool Disposed()
        {
            return this.disposed;
        }
        #endregion

        #region dispose methods
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void DisposeManagedResources()
        {
        }
        protected virtual void DisposeUnmanagedResources()
        {
        }
        /// <summary>
        /// The exception carries the runtime type name, so a subclass reports its own name and not
        /// DisposableObject.
        /// </summary>
        protected void CheckDispose()
        {
            if (Disposed())
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // The finally block marks the object disposed even if a hook throws, so a later
                // Dispose call skips both hooks and does not retry them.
                try
                {
                    DisposeUnmanagedResources();
                    if (disposing)
                    {
                        DisposeManagedResources();
                    }
                }
                finally
                {
                    this.disposed = true;
                }
            }
        } 
        #endregion
    }
}
