/*
 * Disposable runner that executes an action under a cancellation token supplied by the caller.
 */
using System;
using System.Threading;

internal interface ICancellableOperation : IDisposable
{
	void Run(CancellationToken cancellationToken, Action action);
}
