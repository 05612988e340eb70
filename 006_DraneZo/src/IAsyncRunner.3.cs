/*
 * Disposable runner whose only method runs an Action alongside a CancellationToken.
 */
using System;
using System.Threading;

internal interface IAsyncRunner : IDisposable
{
	void RunCancellable(CancellationToken p0, Action p1);
}
