/*
 * Scope guard whose BeginScope throws a timeout once the period started at the previous EndScope
 * has run out.
 */
using System;
using System.Threading;

internal sealed class ExpirationLimit : ScopeBase
{
    private readonly TimeSpan _timeout;
    private CancellationTokenSource _cancellation;

    internal ExpirationLimit(TimeSpan timeout)
    {
        _timeout = timeout;
    }

    public override void BeginScope()
    {
        if (_cancellation != null && _cancellation.IsCancellationRequested)
        {
            ThrowHelper2.ThrowTimeout();
        }
    }

    /// <summary>
    /// The countdown restarts at each scope end; the first BeginScope never throws because no token
    /// exists yet.
    /// </summary>
    public override void EndScope()
    {
        _cancellation?.Dispose();
        _cancellation = new CancellationTokenSource(_timeout);
    }
}
