/*
 * Disposable contract that runs an action while observing a cancellation token.
 */
using System;
using System.Threading;
[ComInterfaceType(ComponentPriority.Normal)]
internal interface ICancellableRunner : IDisposable
{
    void RunWithCancellation(CancellationToken cancellationToken, Action action);
}
