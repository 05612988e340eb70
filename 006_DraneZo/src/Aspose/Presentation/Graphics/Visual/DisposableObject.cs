/*
 * Base class that gives derived types a dispose pattern. Dispose runs the release hooks once and
 * records that the object is disposed. Subclasses can then guard their members with
 * VerifyNotDisposed.
 */
namespace Aspose.Presentation.Graphics.Visual
{
    using System;

    [Serializable]
    internal class DisposableObject : IDisposable
    {
        private bool disposed;

        public DisposableObject()
        {
        }

        public bool IsDisposed()
        {
            return this.disposed;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void ReleaseManagedResources()
        {
        }


        protected virtual void ReleaseUnmanagedResources()
        {
        }


        protected void VerifyNotDisposed()
        {
            if (this.IsDisposed())
            {
                // The message uses the runtime type name, so a subclass reports its own name
                // rather than DisposableObject.
                throw new ObjectDisposedException(base.GetType().Name);
            }
        }


        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                try
                {
                    // Unmanaged release runs on every first call. Managed release runs only when
                    // disposing is true, which Dispose always passes.
                    this.ReleaseUnmanagedResources();
                    if (disposing)
                    {
                        this.ReleaseManagedResources();
                    }
                }
                finally
                {
                    // This is set in finally, so a hook that throws still leaves the object marked
                    // disposed, and a later Dispose does nothing.
                    this.disposed = true;
                }
            }
        }
    }
}
