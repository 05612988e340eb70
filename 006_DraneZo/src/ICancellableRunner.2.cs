/*
 * Runs an action under a CancellationToken and is disposable, so owners should call Dispose when
 * finished.
 */
using System;
using System.Threading;
internal interface ICancellableRunner : IDisposable
{
    void RunCancellable(CancellationToken token, Action action);
}
