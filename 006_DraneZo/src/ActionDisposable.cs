/*
 * Wraps an action that runs at most once on disposal, because Interlocked.Exchange takes and
 * clears it in one atomic step.
 */
using System;
using System.Threading;

internal sealed class ActionDisposable : Disposable
{
	private Action action;

	public ActionDisposable(Action action)
	{
		this.action = action;
	}

	protected override void Dispose(bool disposing)
	{
		Action pending = Interlocked.Exchange(ref action, null);
		if (pending != null)
		{
			pending();
		}
	}
}
