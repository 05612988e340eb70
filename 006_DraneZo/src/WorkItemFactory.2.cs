/*
 * Builds work items that share one scheduler, cancellation token and work context, so callers pass
 * only the delegate and whatever they want to change. Create and CreateResult only construct an
 * item. Run builds the item through the matching Create and then starts it. WhenAll, WaitAll and
 * Delay pass the shared values to the combinator and timer helpers on WorkItem, after TimeSpan
 * arguments have been turned into whole milliseconds by ToMilliseconds. The factory also owns one
 * Dispatcher, built for it at construction.
 */
using System;
using System.Threading;

internal sealed class WorkItemFactory
{
	/// <summary>
	/// Default token for every overload that takes none; an explicit token replaces it rather than
	/// being combined with it.
	/// </summary>
	private readonly CancellationToken cancellationToken;

	private readonly WorkContext context;

	private readonly WorkScheduler scheduler;

	private readonly Dispatcher dispatcher;

	public WorkItemFactory(WorkScheduler workScheduler, CancellationToken token, WorkContext workContext)
	{
		scheduler = workScheduler;
		cancellationToken = token;
		context = workContext;
		// Runs last, so the Dispatcher, which receives this instance, finds the other three fields
		// already assigned.
		dispatcher = new Dispatcher(this, token);
	}

	public WorkItem Create(Action action)
	{
		return new WorkItem(action, scheduler, cancellationToken, context);
	}

	public WorkItem Create(Action action, ExecutionState state)
	{
		return new WorkItem(action, state, scheduler, cancellationToken, context);
	}

	/// <summary>
	/// The given token is passed in place of the factory's token, which is not handed to this item
	/// at all.
	/// </summary>
	public WorkItem Create(Action action, CancellationToken token)
	{
		return new WorkItem(action, scheduler, token, context);
	}

	public WorkItem Create(Action action, ExecutionState state, CancellationToken token)
	{
		return new WorkItem(action, state, scheduler, token, context);
	}

	public WorkItem Create(Action<object> action, object argument)
	{
		return new WorkItem(action, argument, scheduler, cancellationToken, context);
	}

	public WorkItem Create(Action<object> action, object argument, CancellationToken token)
	{
		return new WorkItem(action, argument, scheduler, token, context);
	}

	public WorkItem Create(Action<object> action, object argument, ExecutionState state)
	{
		return new WorkItem(action, argument, state, scheduler, cancellationToken, context);
	}

	public WorkItem Create(Action<object> action, object argument, ExecutionState state, CancellationToken token)
	{
		return new WorkItem(action, argument, state, scheduler, token, context);
	}

	/// <summary>
	/// Same overload set as Create, yielding items whose function returns a TResult.
	/// </summary>
	public ResultWorkItem<TResult> CreateResult<TResult>(Func<TResult> function)
	{
		return new ResultWorkItem<TResult>(function, scheduler, cancellationToken, context);
	}

	public ResultWorkItem<TResult> CreateResult<TResult>(Func<TResult> function, ExecutionState state)
	{
		return new ResultWorkItem<TResult>(function, state, scheduler, cancellationToken, context);
	}

	public ResultWorkItem<TResult> CreateResult<TResult>(Func<TResult> function, CancellationToken token)
	{
		return new ResultWorkItem<TResult>(function, scheduler, token, context);
	}

	public ResultWorkItem<TResult> CreateResult<TResult>(Func<TResult> function, ExecutionState state, CancellationToken token)
	{
		return new ResultWorkItem<TResult>(function, state, scheduler, token, context);
	}

	public ResultWorkItem<TResult> CreateResult<TResult>(Func<object, TResult> function, object argument)
	{
		return new ResultWorkItem<TResult>(function, argument, scheduler, cancellationToken, context);
	}

	public ResultWorkItem<TResult> CreateResult<TResult>(Func<object, TResult> function, object argument, CancellationToken token)
	{
		return new ResultWorkItem<TResult>(function, argument, scheduler, token, context);
	}

	public ResultWorkItem<TResult> CreateResult<TResult>(Func<object, TResult> function, object argument, ExecutionState state)
	{
		return new ResultWorkItem<TResult>(function, argument, state, scheduler, cancellationToken, context);
	}

	public ResultWorkItem<TResult> CreateResult<TResult>(Func<object, TResult> function, object argument, ExecutionState state, CancellationToken token)
	{
		return new ResultWorkItem<TResult>(function, argument, state, scheduler, token, context);
	}

	/// <summary>
	/// Start is called before the item is returned, so every Run overload hands back an item that
	/// has already been started.
	/// </summary>
	public WorkItem Run(Action action)
	{
		WorkItem item = Create(action);
		item.Start();
		return item;
	}

	public WorkItem Run(Action action, ExecutionState state)
	{
		WorkItem item = Create(action, state);
		item.Start();
		return item;
	}

	public WorkItem Run(Action action, CancellationToken token)
	{
		WorkItem item = Create(action, token);
		item.Start();
		return item;
	}

	public WorkItem Run(Action action, ExecutionState state, CancellationToken token)
	{
		WorkItem item = Create(action, state, token);
		item.Start();
		return item;
	}

	public WorkItem Run(Action<object> action, object argument)
	{
		WorkItem item = Create(action, argument);
		item.Start();
		return item;
	}

	public WorkItem Run(Action<object> action, object argument, CancellationToken token)
	{
		WorkItem item = Create(action, argument, token);
		item.Start();
		return item;
	}

	public WorkItem Run(Action<object> action, object argument, ExecutionState state)
	{
		WorkItem item = Create(action, argument, state);
		item.Start();
		return item;
	}

	public WorkItem Run(Action<object> action, object argument, ExecutionState state, CancellationToken token)
	{
		WorkItem item = Create(action, argument, state, token);
		item.Start();
		return item;
	}

	/// <summary>
	/// Always uses the factory's token, even when reached from a WaitAll overload that was given
	/// another token; that other token only governs the wait itself.
	/// </summary>
	public WorkItem WhenAll(WorkItem[] items)
	{
		return WorkItem.Combinators.WhenAll(items, scheduler, cancellationToken, context);
	}

	/// <summary>
	/// Passes -1 as the timeout and discards the bool result that the full overload returns.
	/// </summary>
	public void WaitAll(WorkItem[] items)
	{
		WaitAll(items, -1, cancellationToken);
	}

	public bool WaitAll(WorkItem[] items, TimeSpan timeout)
	{
		return WaitAll(items, ToMilliseconds(timeout), cancellationToken);
	}

	public bool WaitAll(WorkItem[] items, int millisecondsTimeout)
	{
		return WaitAll(items, millisecondsTimeout, cancellationToken);
	}

	public void WaitAll(WorkItem[] items, CancellationToken token)
	{
		WaitAll(items, -1, token);
	}

	public bool WaitAll(WorkItem[] items, TimeSpan timeout, CancellationToken token)
	{
		return WaitAll(items, ToMilliseconds(timeout), token);
	}

	/// <summary>
	/// Checks run in the order null, timeout, cancellation, empty. An already cancelled token
	/// therefore throws even for an empty array. An uncancelled empty array returns true without
	/// building a combined item. Otherwise the result is whatever Wait on the WhenAll item returns
	/// for the given timeout and token.
	/// </summary>
	public bool WaitAll(WorkItem[] items, int millisecondsTimeout, CancellationToken token)
	{
		if (items == null)
		{
			throw new ArgumentNullException(StringTable.GetString(516338542));
		}
		if (millisecondsTimeout < -1)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString(516338547));
		}
		token.ThrowIfCancellationRequested();
		if (items.Length == 0)
		{
			return true;
		}
		WorkItem item = WhenAll(items);
		return item.Wait(millisecondsTimeout, token);
	}

	public WorkItem Delay(TimeSpan delay)
	{
		return Delay(delay, cancellationToken);
	}

	public WorkItem Delay(TimeSpan delay, CancellationToken token)
	{
		return Delay(ToMilliseconds(delay), token);
	}

	public WorkItem Delay(int millisecondsDelay)
	{
		return Delay(millisecondsDelay, cancellationToken);
	}

	/// <summary>
	/// Every Delay overload ends here, and no range check is made on the milliseconds before they
	/// go to WorkItem.Timers.Delay.
	/// </summary>
	public WorkItem Delay(int millisecondsDelay, CancellationToken token)
	{
		return WorkItem.Timers.Delay(millisecondsDelay, scheduler, token, context);
	}

	internal Dispatcher GetDispatcher()
	{
		return dispatcher;
	}

	private static int ToMilliseconds(TimeSpan value)
	{
		if (value < TimeSpan.Zero)
		{
			// Negative spans are truncated to whole milliseconds. -1 ms gives -1, the no-limit
			// value, while -1.5 s gives -1500, which WaitAll then rejects as below -1.
			return (int)Math.Max((long)value.TotalMilliseconds, int.MinValue);
		}
		// Positive spans are capped at int.MaxValue and truncated, so 1.9 ms gives 1 and
		// TimeSpan.MaxValue gives int.MaxValue rather than overflowing the cast.
		return (int)Math.Min(int.MaxValue, value.TotalMilliseconds);
	}
}
