/*
 * Runs an Action with a supplied CancellationToken; implementations are also disposable.
 */
using System;
using System.Threading;

internal interface ICancellableTask : IDisposable
{
	void Run(CancellationToken cancellationToken, Action action);
}
