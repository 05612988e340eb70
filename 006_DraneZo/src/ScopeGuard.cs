/*
 * Session guard. Acquire sets the in-use flag and returns this same object as the IDisposable.
 * Once ReleaseResources(true) has run, Acquire throws ObjectDisposedException named after the
 * given string.
 */
using System;

internal sealed class ScopeGuard : NullDisposable
{
    private volatile bool _disposed = false;
    private volatile bool _inSession = false;

    internal bool IsDisposed()
    {
        return _disposed;
    }

    internal bool IsInUse()
    {
        return _inSession;
    }

    public IDisposable Acquire<T>()
    {
        return Acquire(typeof(T).FullName);
    }

    public IDisposable Acquire(string methodName)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(methodName);
        }

        _inSession = true;

        return this;
    }
    #region Protect Members

    /// <summary>
    /// With disposing false, neither flag changes.
    /// </summary>
    protected override void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            _inSession = false;
            _disposed = true;
        }
    }

    #endregion
}
