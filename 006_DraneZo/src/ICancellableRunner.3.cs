/*
 * Disposable runner that executes an action under a cancellation token.
 */
using System;
using System.Threading;

internal interface ICancellableRunner : IDisposable
{
    void RunCancellable(CancellationToken token, Action method);
}
