/*
 * Creates work items wired to the queue, logger and default cancellation token given to the
 * constructor. Plain items wrap an Action and result items wrap a Func. Overloads differ only by
 * an optional scope, a state object and a token, and fall back to the factory's token when none is
 * given. CreateAndStart builds an item through the matching Create overload and then calls dzqs on
 * it. WaitAll checks its arguments, combines the items through WhenAll and waits on the result,
 * and delays go through the same clamped millisecond conversion as timeouts.
 */
using System;
using System.Threading;
internal sealed class WorkItemFactory
{
    /// <summary>
    /// Overloads without a token use the factory's cancellationToken, and those with one pass it
    /// instead. Scope is forwarded unchanged to the matching WorkItem constructor.
    /// </summary>
    public WorkItem Create(System.Action action)
    {
        return new WorkItem(action, queue, cancellationToken, logger);
    }

    public WorkItem Create(System.Action action, TaskScope scope)
    {
        return new WorkItem(action, scope, queue, cancellationToken, logger);
    }

    public WorkItem Create(System.Action action, System.Threading.CancellationToken token)
    {
        return new WorkItem(action, queue, token, logger);
    }

    public WorkItem Create(System.Action action, TaskScope scope, System.Threading.CancellationToken token)
    {
        return new WorkItem(action, scope, queue, token, logger);
    }

    /// <summary>
    /// Action&lt;object&gt; overloads hand the state object to WorkItem along with the delegate, so
    /// the delegate gets that state when it runs.
    /// </summary>
    public WorkItem Create(System.Action<object> action, object state)
    {
        return new WorkItem(action, state, queue, cancellationToken, logger);
    }

    public WorkItem Create(System.Action<object> action, object state, System.Threading.CancellationToken token)
    {
        return new WorkItem(action, state, queue, token, logger);
    }

    public WorkItem Create(System.Action<object> action, object state, TaskScope scope)
    {
        return new WorkItem(action, state, scope, queue, cancellationToken, logger);
    }

    public WorkItem Create(System.Action<object> action, object state, TaskScope scope, System.Threading.CancellationToken token)
    {
        return new WorkItem(action, state, scope, queue, token, logger);
    }

    /// <summary>
    /// Result-producing counterparts of the overloads above, with the same scope, state and token
    /// combinations and the same fallback to the factory's token.
    /// </summary>
    public ResultWorkItem<TResult> Create<TResult>(System.Func<TResult> function)
    {
        return new ResultWorkItem<TResult>(function, queue, cancellationToken, logger);
    }

    public ResultWorkItem<TResult> Create<TResult>(System.Func<TResult> function, TaskScope scope)
    {
        return new ResultWorkItem<TResult>(function, scope, queue, cancellationToken, logger);
    }

    public ResultWorkItem<TResult> Create<TResult>(System.Func<TResult> function, System.Threading.CancellationToken token)
    {
        return new ResultWorkItem<TResult>(function, queue, token, logger);
    }

    public ResultWorkItem<TResult> Create<TResult>(System.Func<TResult> function, TaskScope scope, System.Threading.CancellationToken token)
    {
        return new ResultWorkItem<TResult>(function, scope, queue, token, logger);
    }

    public ResultWorkItem<TResult> Create<TResult>(System.Func<object, TResult> function, object state)
    {
        return new ResultWorkItem<TResult>(function, state, queue, cancellationToken, logger);
    }

    public ResultWorkItem<TResult> Create<TResult>(System.Func<object, TResult> function, object state, System.Threading.CancellationToken token)
    {
        return new ResultWorkItem<TResult>(function, state, queue, token, logger);
    }

    public ResultWorkItem<TResult> Create<TResult>(System.Func<object, TResult> function, object state, TaskScope scope)
    {
        return new ResultWorkItem<TResult>(function, state, scope, queue, cancellationToken, logger);
    }

    public ResultWorkItem<TResult> Create<TResult>(System.Func<object, TResult> function, object state, TaskScope scope, System.Threading.CancellationToken token)
    {
        return new ResultWorkItem<TResult>(function, state, scope, queue, token, logger);
    }

    /// <summary>
    /// Each CreateAndStart overload creates the item, calls dzqs on it and returns that same
    /// instance, so the caller can wait on or inspect what was started.
    /// </summary>
    public WorkItem CreateAndStart(System.Action action)
    {
        WorkItem item = Create(action);
        item.dzqs();
        return item;
    }

    public WorkItem CreateAndStart(System.Action action, TaskScope scope)
    {
        WorkItem item = Create(action, scope);
        item.dzqs();
        return item;
    }

    public WorkItem CreateAndStart(System.Action action, System.Threading.CancellationToken token)
    {
        WorkItem item = Create(action, token);
        item.dzqs();
        return item;
    }

    public WorkItem CreateAndStart(System.Action action, TaskScope scope, System.Threading.CancellationToken token)
    {
        WorkItem item = Create(action, scope, token);
        item.dzqs();
        return item;
    }

    public WorkItem CreateAndStart(System.Action<object> action, object state)
    {
        WorkItem item = Create(action, state);
        item.dzqs();
        return item;
    }

    public WorkItem CreateAndStart(System.Action<object> action, object state, System.Threading.CancellationToken token)
    {
        WorkItem item = Create(action, state, token);
        item.dzqs();
        return item;
    }

    public WorkItem CreateAndStart(System.Action<object> action, object state, TaskScope scope)
    {
        WorkItem item = Create(action, state, scope);
        item.dzqs();
        return item;
    }

    public WorkItem CreateAndStart(System.Action<object> action, object state, TaskScope scope, System.Threading.CancellationToken token)
    {
        WorkItem item = Create(action, state, scope, token);
        item.dzqs();
        return item;
    }

    public WorkItem WhenAll(WorkItem[] items)
    {
        // Uses the factory's own token, not a caller-supplied one, when composing the items.
        return WorkItem.phz.dzsw(items, queue, cancellationToken, logger);
    }

    public void WaitAll(WorkItem[] items)
    {
        // -1 is passed as the timeout, the lowest value the range check below accepts. The void
        // overloads discard the boolean result.
        WaitAll(items, -1, cancellationToken);
    }

    public bool WaitAll(WorkItem[] items, System.TimeSpan timeout)
    {
        // A TimeSpan of 2.5 s becomes 2500 ms here, and anything above int.MaxValue ms is capped
        // at int.MaxValue.
        return WaitAll(items, ToMilliseconds(timeout), cancellationToken);
    }

    public bool WaitAll(WorkItem[] items, int millisecondsTimeout)
    {
        return WaitAll(items, millisecondsTimeout, cancellationToken);
    }

    public void WaitAll(WorkItem[] items, System.Threading.CancellationToken token)
    {
        WaitAll(items, -1, token);
    }

    public bool WaitAll(WorkItem[] items, System.TimeSpan timeout, System.Threading.CancellationToken token)
    {
        return WaitAll(items, ToMilliseconds(timeout), token);
    }

    public bool WaitAll(WorkItem[] items, int millisecondsTimeout, System.Threading.CancellationToken token)
    {
        // Null is checked before the timeout and the token, so a null array throws
        // ArgumentNullException even when the token is already cancelled.
        if (items == null) {
            throw new ArgumentNullException(StringTable2.ezih(936594927));
        }

        // -1 is the only negative timeout allowed; for example -2 throws
        // ArgumentOutOfRangeException.
        if (millisecondsTimeout < -1) {
            throw new ArgumentOutOfRangeException(StringTable2.ezih(936594916));
        }

        // An already-cancelled token throws OperationCanceledException before any item is combined
        // or waited on.
        token.ThrowIfCancellationRequested();
        // An empty array short-circuits to true without calling WhenAll. Otherwise the combined
        // item is waited on through dzqn with the same timeout and token, and its boolean is
        // returned.
        return (items.Length == 0) || WhenAll(items).dzqn(millisecondsTimeout, token);
    }

    public WorkItem CreateDelayed(System.TimeSpan delay)
    {
        return CreateDelayed(delay, cancellationToken);
    }

    public WorkItem CreateDelayed(System.TimeSpan delay, System.Threading.CancellationToken token)
    {
        // A negative TimeSpan other than exactly -1 ms arrives here as 0, because of how
        // ToMilliseconds clamps.
        return CreateDelay(ToMilliseconds(delay), token);
    }

    public WorkItem CreateDelay(int millisecondsDelay)
    {
        return CreateDelay(millisecondsDelay, cancellationToken);
    }

    public WorkItem CreateDelay(int millisecondsDelay, System.Threading.CancellationToken token)
    {
        // The delay is passed on unchecked, together with the factory's queue and logger and the
        // given token.
        int delay = millisecondsDelay;
        return WorkItem.pif.dztv(delay, queue, token, logger);
    }

    internal TaskWaiter GetWaiter()
    {
        // Returns the single waiter built in the constructor, so every call gets the same
        // instance.
        return waiter;
    }

    /// <summary>
    /// Keeps -1 and truncates fractions. For example, 2.7 ms gives 2, -0.5 ms gives 0, -1 ms stays
    /// -1, -5 ms gives 0, and values over int.MaxValue are capped.
    /// </summary>
    private static int ToMilliseconds(System.TimeSpan time)
    {
        double milliseconds = time.TotalMilliseconds;
        if (milliseconds > int.MaxValue) {
            return int.MaxValue;
        }

        return milliseconds < -1 ? 0 : (int)milliseconds;
    }

    /// <summary>
    /// Assigned only in the constructor and passed to every item this factory creates.
    /// </summary>
    private readonly System.Threading.CancellationToken cancellationToken;
    private readonly Logger logger;
    private readonly WorkQueue queue;
    private readonly TaskWaiter waiter;

    public WorkItemFactory(WorkQueue queue, System.Threading.CancellationToken cancellationToken, Logger logger)
    {
        this.queue = queue;
        this.cancellationToken = cancellationToken;
        this.logger = logger;
        // The waiter is built once here, after the other fields are assigned, and receives this
        // factory and the default token.
        waiter = new TaskWaiter(this, cancellationToken);
    }
}
