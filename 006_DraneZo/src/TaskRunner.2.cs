/*
 * Creates jobs and waits on them, binding every job it builds to one shared work queue and
 * scheduler, and to a default cancellation token unless a call supplies its own. The Create
 * overloads build unstarted Brush2 or ResultJob<TResult> instances. The Start overloads reuse them
 * and then call Start. All Wait overloads funnel into one validating overload that combines the
 * jobs through WhenAll and spins until they complete. The Delay overloads funnel into
 * Brush2.DelayJob.Create, and a Dispatcher built once in the constructor is handed out through
 * GetDispatcher.
 */
using System;
using System.Threading;

internal sealed class TaskRunner
{
	/// <summary>
	/// Default token for every overload without a token parameter; an overload that takes a token
	/// uses it for that call only and leaves this field unchanged.
	/// </summary>
	private readonly CancellationToken _cancellationToken;

	private readonly Scheduler _scheduler;

	private readonly WorkQueue _workQueue;

	private readonly Dispatcher _dispatcher;

	public TaskRunner(WorkQueue workQueue, CancellationToken cancellationToken, Scheduler scheduler)
	{
		_workQueue = workQueue;
		_cancellationToken = cancellationToken;
		_scheduler = scheduler;
		// The other three fields are already assigned when the dispatcher receives this runner, so
		// it gets a fully populated instance.
		_dispatcher = new Dispatcher(this, cancellationToken);
	}

	/// <summary>
	/// Create overloads only construct the job; nothing runs until the caller calls Start on it,
	/// which the Start overloads below do.
	/// </summary>
	public Brush2 Create(Action action)
	{
		return new Brush2(action, _workQueue, _cancellationToken, _scheduler);
	}

	public Brush2 Create(Action action, JobCreationOptions creationOptions)
	{
		return new Brush2(action, creationOptions, _workQueue, _cancellationToken, _scheduler);
	}

	public Brush2 Create(Action action, CancellationToken cancellationToken)
	{
		return new Brush2(action, _workQueue, cancellationToken, _scheduler);
	}

	public Brush2 Create(Action action, JobCreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new Brush2(action, creationOptions, _workQueue, cancellationToken, _scheduler);
	}

	public Brush2 Create(Action<object> action, object state)
	{
		return new Brush2(action, state, _workQueue, _cancellationToken, _scheduler);
	}

	public Brush2 Create(Action<object> action, object state, CancellationToken cancellationToken)
	{
		return new Brush2(action, state, _workQueue, cancellationToken, _scheduler);
	}

	public Brush2 Create(Action<object> action, object state, JobCreationOptions creationOptions)
	{
		return new Brush2(action, state, creationOptions, _workQueue, _cancellationToken, _scheduler);
	}

	public Brush2 Create(Action<object> action, object state, JobCreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new Brush2(action, state, creationOptions, _workQueue, cancellationToken, _scheduler);
	}

	/// <summary>
	/// Same pattern as the Brush2 overloads above, for functions whose return value the job carries
	/// as TResult.
	/// </summary>
	public ResultJob<TResult> Create<TResult>(Func<TResult> function)
	{
		return new ResultJob<TResult>(function, _workQueue, _cancellationToken, _scheduler);
	}

	public ResultJob<TResult> Create<TResult>(Func<TResult> function, JobCreationOptions creationOptions)
	{
		return new ResultJob<TResult>(function, creationOptions, _workQueue, _cancellationToken, _scheduler);
	}

	public ResultJob<TResult> Create<TResult>(Func<TResult> function, CancellationToken cancellationToken)
	{
		return new ResultJob<TResult>(function, _workQueue, cancellationToken, _scheduler);
	}

	public ResultJob<TResult> Create<TResult>(Func<TResult> function, JobCreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new ResultJob<TResult>(function, creationOptions, _workQueue, cancellationToken, _scheduler);
	}

	public ResultJob<TResult> Create<TResult>(Func<object, TResult> function, object state)
	{
		return new ResultJob<TResult>(function, state, _workQueue, _cancellationToken, _scheduler);
	}

	public ResultJob<TResult> Create<TResult>(Func<object, TResult> function, object state, CancellationToken cancellationToken)
	{
		return new ResultJob<TResult>(function, state, _workQueue, cancellationToken, _scheduler);
	}

	public ResultJob<TResult> Create<TResult>(Func<object, TResult> function, object state, JobCreationOptions creationOptions)
	{
		return new ResultJob<TResult>(function, state, creationOptions, _workQueue, _cancellationToken, _scheduler);
	}

	public ResultJob<TResult> Create<TResult>(Func<object, TResult> function, object state, JobCreationOptions creationOptions, CancellationToken cancellationToken)
	{
		return new ResultJob<TResult>(function, state, creationOptions, _workQueue, cancellationToken, _scheduler);
	}

	/// <summary>
	/// Each Start overload returns the very instance it started, so the caller can wait on it or
	/// combine it later.
	/// </summary>
	public Brush2 Start(Action action)
	{
		Brush2 result = Create(action);
		result.Start();
		return result;
	}

	public Brush2 Start(Action action, JobCreationOptions creationOptions)
	{
		Brush2 result = Create(action, creationOptions);
		result.Start();
		return result;
	}

	public Brush2 Start(Action action, CancellationToken cancellationToken)
	{
		Brush2 result = Create(action, cancellationToken);
		result.Start();
		return result;
	}

	public Brush2 Start(Action action, JobCreationOptions creationOptions, CancellationToken cancellationToken)
	{
		Brush2 result = Create(action, creationOptions, cancellationToken);
		result.Start();
		return result;
	}

	public Brush2 Start(Action<object> action, object state)
	{
		Brush2 result = Create(action, state);
		result.Start();
		return result;
	}

	public Brush2 Start(Action<object> action, object state, CancellationToken cancellationToken)
	{
		Brush2 result = Create(action, state, cancellationToken);
		result.Start();
		return result;
	}

	public Brush2 Start(Action<object> action, object state, JobCreationOptions creationOptions)
	{
		Brush2 result = Create(action, state, creationOptions);
		result.Start();
		return result;
	}

	public Brush2 Start(Action<object> action, object state, JobCreationOptions creationOptions, CancellationToken cancellationToken)
	{
		Brush2 result = Create(action, state, creationOptions, cancellationToken);
		result.Start();
		return result;
	}

	public Brush2 WhenAll(Brush2[] tasks)
	{
		// The combined job always gets the runner's default token, even when WhenAll is reached
		// from a Wait overload given a different token.
		return Brush2.Combinators.WhenAll(tasks, _workQueue, _cancellationToken, _scheduler);
	}

	public void Wait(Brush2[] tasks)
	{
		// -1 is the value Timeout.Infinite also has, and it is the smallest timeout the full
		// overload accepts.
		Wait(tasks, -1, _cancellationToken);
	}

	public bool Wait(Brush2[] tasks, TimeSpan timeout)
	{
		// The cast drops fractions, so a 1.9 ms timeout becomes 1 ms and anything under 1 ms
		// becomes 0.
		int millisecondsTimeout = (int)timeout.TotalMilliseconds;
		return Wait(tasks, millisecondsTimeout, _cancellationToken);
	}

	public bool Wait(Brush2[] tasks, int millisecondsTimeout)
	{
		return Wait(tasks, millisecondsTimeout, _cancellationToken);
	}

	public void Wait(Brush2[] tasks, CancellationToken cancellationToken)
	{
		Wait(tasks, -1, cancellationToken);
	}

	public bool Wait(Brush2[] tasks, TimeSpan timeout, CancellationToken cancellationToken)
	{
		int millisecondsTimeout = (int)timeout.TotalMilliseconds;
		return Wait(tasks, millisecondsTimeout, cancellationToken);
	}

	/// <summary>
	/// Checks run in a fixed order: null array, then timeout range, then cancellation, then the
	/// empty case. An empty array with an already cancelled token therefore throws instead of
	/// returning true.
	/// </summary>
	public bool Wait(Brush2[] tasks, int millisecondsTimeout, CancellationToken cancellationToken)
	{
		if (tasks == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(1336447622));
		}
		// Values below -1, such as -2 from a TimeSpan of -2 ms, are rejected here.
		if (millisecondsTimeout < -1)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(1336447629));
		}
		cancellationToken.ThrowIfCancellationRequested();
		if (tasks.Length == 0)
		{
			// With nothing to wait for, true is returned without building a combined job.
			return true;
		}
		// The spin honours the caller's token and timeout, while the job it spins on was built by
		// WhenAll with the runner's default token.
		return WhenAll(tasks).SpinUntilCompleted(millisecondsTimeout, cancellationToken);
	}

	public Brush2 Delay(TimeSpan delay)
	{
		return Delay(delay, _cancellationToken);
	}

	public Brush2 Delay(TimeSpan delay, CancellationToken cancellationToken)
	{
		// Truncated the same way as the Wait timeouts, and passed on without a range check.
		int millisecondsDelay = (int)delay.TotalMilliseconds;
		return Delay(millisecondsDelay, cancellationToken);
	}

	public Brush2 Delay(int millisecondsDelay)
	{
		return Delay(millisecondsDelay, _cancellationToken);
	}

	public Brush2 Delay(int millisecondsDelay, CancellationToken cancellationToken)
	{
		// Brush2.DelayJob.Create gets the runner's queue and scheduler, so delay jobs share them
		// with every job from Create.
		return Brush2.DelayJob.Create(millisecondsDelay, _workQueue, cancellationToken, _scheduler);
	}

	/// <summary>
	/// Returns the dispatcher created in the constructor, the same instance on every call.
	/// </summary>
	internal Dispatcher GetDispatcher()
	{
		return _dispatcher;
	}
}
