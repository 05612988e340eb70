/*
 * Disposable contract for running an Action under a caller-supplied CancellationToken.
 */
using System;
using System.Threading;

[qgm((lff)2)]
internal interface IAsyncRunner : IDisposable
{
	void RunAsync(CancellationToken cancellationToken, Action action);
}
