/*
 * Implements IDisposable: Dispose calls avij(true) and then suppresses finalization, subclasses
 * override DisposeManaged and DisposeUnmanaged, and ThrowIfDisposed throws once IsDisposed reports
 * true.
 */
using System;

internal partial class DisposableBase : IDisposable
{
    private bool disposed;

    internal bool IsDisposed()
    {
        return disposed;
    }

    public void Dispose()
    {
        avij(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void DisposeManaged()
    {
    }

    protected virtual void DisposeUnmanaged()
    {
    }

    protected void ThrowIfDisposed()
    {
        if (IsDisposed())
        {
            throw new ObjectDisposedException(null);
        }
    }
}
