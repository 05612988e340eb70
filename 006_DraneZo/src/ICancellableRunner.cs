/*
 * Disposable runner that executes an action under a supplied cancellation token.
 */
using System;
using System.Threading;

internal interface ICancellableRunner : IDisposable
{
	void Run(CancellationToken cancellationToken, Action action);
}
