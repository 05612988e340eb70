/*
 * Builds and waits on work items that all share one scheduler and one work queue. Each Create
 * overload constructs a WorkItem2 or a ResultWorkItem<TResult> and passes it the runner's
 * scheduler and queue. CreateAndStart wraps Create and then calls giop on the item. WhenAll and
 * Delay pass the same scheduler and queue to static helpers on WorkItem2. The Wait overloads
 * normalize their timeout and token, then wait on the combined item that WhenAll returns. Wherever
 * a caller gives no token, the runner's own token is used.
 */
using System;
using System.Threading;

internal sealed class TaskRunner
{
	private readonly CancellationToken cancellationToken;

	private readonly WorkQueue workQueue;

	private readonly WorkScheduler scheduler;

	/// <summary>
	/// Built once in the constructor from this runner and its token, so Coordinator returns this
	/// same instance on every call.
	/// </summary>
	private readonly CompletionSource coordinator;

	public TaskRunner(WorkScheduler scheduler, CancellationToken cancellationToken, WorkQueue workQueue)
	{
		this.scheduler = scheduler;
		this.cancellationToken = cancellationToken;
		this.workQueue = workQueue;
		coordinator = new CompletionSource(this, cancellationToken);
	}

	public WorkItem2 Create(Action action)
	{
		return new WorkItem2(action, scheduler, cancellationToken, workQueue);
	}

	public WorkItem2 Create(Action action, CreationOptions creationOptions)
	{
		return new WorkItem2(action, creationOptions, scheduler, cancellationToken, workQueue);
	}

	/// <summary>
	/// The parameter shadows the field, so the item gets the caller's token here rather than the
	/// runner's. The same holds for every overload that has a CancellationToken parameter.
	/// </summary>
	public WorkItem2 Create(Action action, CancellationToken cancellationToken)
	{
		return new WorkItem2(action, scheduler, cancellationToken, workQueue);
	}

	public WorkItem2 Create(Action action, CreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new WorkItem2(action, creationOptions, scheduler, cancellationToken, workQueue);
	}

	public WorkItem2 Create(Action<object> action, object state)
	{
		return new WorkItem2(action, state, scheduler, cancellationToken, workQueue);
	}

	public WorkItem2 Create(Action<object> action, object state, CancellationToken cancellationToken)
	{
		return new WorkItem2(action, state, scheduler, cancellationToken, workQueue);
	}

	public WorkItem2 Create(Action<object> action, object state, CreationOptions creationOptions)
	{
		return new WorkItem2(action, state, creationOptions, scheduler, cancellationToken, workQueue);
	}

	public WorkItem2 Create(Action<object> action, object state, CreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new WorkItem2(action, state, creationOptions, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<TResult> function)
	{
		return new ResultWorkItem<TResult>(function, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<TResult> function, CreationOptions creationOptions)
	{
		return new ResultWorkItem<TResult>(function, creationOptions, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<TResult> function, CancellationToken cancellationToken)
	{
		return new ResultWorkItem<TResult>(function, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<TResult> function, CreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new ResultWorkItem<TResult>(function, creationOptions, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<object, TResult> function, object state)
	{
		return new ResultWorkItem<TResult>(function, state, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<object, TResult> function, object state, CancellationToken cancellationToken)
	{
		return new ResultWorkItem<TResult>(function, state, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<object, TResult> function, object state, CreationOptions creationOptions)
	{
		return new ResultWorkItem<TResult>(function, state, creationOptions, scheduler, cancellationToken, workQueue);
	}

	public ResultWorkItem<TResult> Create<TResult>(Func<object, TResult> function, object state, CreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new ResultWorkItem<TResult>(function, state, creationOptions, scheduler, cancellationToken, workQueue);
	}

	/// <summary>
	/// Goes through the matching Create overload, so the item carries the same scheduler, queue and
	/// token choice. It then calls giop on the item before returning it.
	/// </summary>
	public WorkItem2 CreateAndStart(Action action)
	{
		WorkItem2 item = Create(action);
		item.giop();
		return item;
	}

	public WorkItem2 CreateAndStart(Action action, CreationOptions creationOptions)
	{
		WorkItem2 item = Create(action, creationOptions);
		item.giop();
		return item;
	}

	public WorkItem2 CreateAndStart(Action action, CancellationToken cancellationToken)
	{
		WorkItem2 item = Create(action, cancellationToken);
		item.giop();
		return item;
	}

	public WorkItem2 CreateAndStart(Action action, CreationOptions creationOptions, CancellationToken cancellationToken)
	{
		WorkItem2 item = Create(action, creationOptions, cancellationToken);
		item.giop();
		return item;
	}

	public WorkItem2 CreateAndStart(Action<object> action, object state)
	{
		WorkItem2 item = Create(action, state);
		item.giop();
		return item;
	}

	public WorkItem2 CreateAndStart(Action<object> action, object state, CancellationToken cancellationToken)
	{
		WorkItem2 item = Create(action, state, cancellationToken);
		item.giop();
		return item;
	}

	public WorkItem2 CreateAndStart(Action<object> action, object state, CreationOptions creationOptions)
	{
		WorkItem2 item = Create(action, state, creationOptions);
		item.giop();
		return item;
	}

	public WorkItem2 CreateAndStart(Action<object> action, object state, CreationOptions creationOptions, CancellationToken cancellationToken)
	{
		WorkItem2 item = Create(action, state, creationOptions, cancellationToken);
		item.giop();
		return item;
	}

	/// <summary>
	/// The combined item is built with the runner's scheduler, queue and token, whatever token a
	/// Wait caller supplied.
	/// </summary>
	public WorkItem2 WhenAll(WorkItem2[] tasks)
	{
		return WorkItem2.yqv.girc(tasks, scheduler, cancellationToken, workQueue);
	}

	public void Wait(WorkItem2[] tasks)
	{
		Wait(tasks, -1, cancellationToken);
	}

	public bool Wait(WorkItem2[] tasks, TimeSpan timeout)
	{
		// TotalMilliseconds is clamped to int.MaxValue before the cast, so 30 days (2,592,000,000
		// ms) becomes 2,147,483,647 instead of overflowing. Fractions truncate toward zero, so 1.7
		// ms becomes 1.
		return Wait(tasks, (int)Math.Min(timeout.TotalMilliseconds, int.MaxValue), cancellationToken);
	}

	public bool Wait(WorkItem2[] tasks, int millisecondsTimeout)
	{
		return Wait(tasks, millisecondsTimeout, cancellationToken);
	}

	public void Wait(WorkItem2[] tasks, CancellationToken cancellationToken)
	{
		Wait(tasks, -1, cancellationToken);
	}

	public bool Wait(WorkItem2[] tasks, TimeSpan timeout, CancellationToken cancellationToken)
	{
		return Wait(tasks, (int)Math.Min(timeout.TotalMilliseconds, int.MaxValue), cancellationToken);
	}

	/// <summary>
	/// A timeout of -1 means wait with no limit, which is what the void overloads pass. The result
	/// from giok is returned unchanged.
	/// </summary>
	public bool Wait(WorkItem2[] tasks, int millisecondsTimeout, CancellationToken cancellationToken)
	{
		if (tasks == null)
		{
			throw new ArgumentNullException(StringTable2.GetString2(2121855558));
		}
		// Any value below -1 throws, so a TimeSpan of -5 ms converted by an overload above fails
		// here, while exactly -1 ms means no limit.
		if (millisecondsTimeout < -1)
		{
			throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121855665));
		}
		// Checked before the empty case, so a cancelled token throws even for an empty array.
		cancellationToken.ThrowIfCancellationRequested();
		// An empty array returns true at once without building a combined item.
		if (tasks.Length == 0)
		{
			return true;
		}
		return WhenAll(tasks).giok(millisecondsTimeout, cancellationToken);
	}

	public WorkItem2 Delay(TimeSpan delay)
	{
		return Delay(delay, cancellationToken);
	}

	public WorkItem2 Delay(TimeSpan delay, CancellationToken cancellationToken)
	{
		// Clamped to int.MaxValue as in Wait, so a very long delay is capped at 2,147,483,647 ms,
		// about 24.8 days.
		return Delay((int)Math.Min(delay.TotalMilliseconds, int.MaxValue), cancellationToken);
	}

	public WorkItem2 Delay(int millisecondsDelay)
	{
		return Delay(millisecondsDelay, cancellationToken);
	}

	public WorkItem2 Delay(int millisecondsDelay, CancellationToken cancellationToken)
	{
		// The delay item gets the runner's scheduler and queue, together with whichever token
		// reached this overload.
		return WorkItem2.yqp.giqo(millisecondsDelay, scheduler, cancellationToken, workQueue);
	}

	public CompletionSource Coordinator()
	{
		return coordinator;
	}
}
