/*
 * Disposable contract that runs an action under a cancellation token supplied by the caller.
 */
using System;
using System.Threading;

internal interface ICancellableTask : IDisposable
{
    void Run(CancellationToken cancellationToken, Action action);
}
