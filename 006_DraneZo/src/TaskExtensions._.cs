/*
 * Builds and combines tasks that share one item visitor, one log sink and a default cancellation
 * token, all captured once by the constructor. The Create overloads pass an action or function,
 * with optional state, options and token, to the CompletionArgs or ScheduledTask constructor.
 * CreateAndStart wraps the matching Create and then calls bete. WaitAll turns its timeout into
 * milliseconds, validates it and calls besy on the task WhenAll builds. Delay converts its timeout
 * the same way and hands it to ciu.beve.
 */
using System;
using System.Threading;

internal sealed class JobFactory
{
    /// <summary>
    /// This is the default token for every overload that takes no CancellationToken. An overload
    /// that takes one uses it instead, for that call only.
    /// </summary>
    private readonly CancellationToken token;
    /// <summary>
    /// The scheduler and taskFactory are passed unchanged into every task, combined task and delay
    /// this factory creates.
    /// </summary>
    private readonly LogSinkBase scheduler;
    private readonly ItemVisitor taskFactory;
    private readonly ParallelExecutor sequencer;

    public JobFactory(ItemVisitor taskFactory, CancellationToken token, LogSinkBase scheduler)
    {
        this.taskFactory = taskFactory;
        this.token = token;
        this.scheduler = scheduler;
        // Built last, once per factory, from this instance and the default token. GetSequencer
        // returns this same instance on every call.
        sequencer = new ParallelExecutor(this, token);
    }

    /// <summary>
    /// Each Create overload only forwards to the matching constructor, so nothing is checked or
    /// called on the task here. When no token argument is given, the token field is used.
    /// </summary>
    public CompletionArgs Create(Action action)
    {
        return new CompletionArgs(action, taskFactory, token, scheduler);
    }

    public CompletionArgs Create(Action action, TaskOptions taskCreationOptions)
    {
        return new CompletionArgs(action, taskCreationOptions, taskFactory, token, scheduler);
    }

    public CompletionArgs Create(Action action, CancellationToken cancelToken)
    {
        return new CompletionArgs(action, taskFactory, cancelToken, scheduler);
    }

    public CompletionArgs Create(Action action, TaskOptions taskCreationOptions, CancellationToken cancelToken)
    {
        return new CompletionArgs(action, taskCreationOptions, taskFactory, cancelToken, scheduler);
    }

    /// <summary>
    /// The state object is handed to the task constructor together with the delegate.
    /// </summary>
    public CompletionArgs Create(Action<object> action, object state)
    {
        return new CompletionArgs(action, state, taskFactory, token, scheduler);
    }

    public CompletionArgs Create(Action<object> action, object state, CancellationToken cancelToken)
    {
        return new CompletionArgs(action, state, taskFactory, cancelToken, scheduler);
    }

    public CompletionArgs Create(Action<object> action, object state, TaskOptions taskCreationOptions)
    {
        return new CompletionArgs(action, state, taskCreationOptions, taskFactory, token, scheduler);
    }

    public CompletionArgs Create(Action<object> action, object state, TaskOptions taskCreationOptions, CancellationToken cancelToken)
    {
        return new CompletionArgs(action, state, taskCreationOptions, taskFactory, cancelToken, scheduler);
    }

    /// <summary>
    /// The Func overloads mirror the Action ones but build ScheduledTask&lt;TResult&gt; instead of
    /// CompletionArgs.
    /// </summary>
    public ScheduledTask<TResult> Create<TResult>(Func<TResult> function)
    {
        return new ScheduledTask<TResult>(function, taskFactory, token, scheduler);
    }

    public ScheduledTask<TResult> Create<TResult>(Func<TResult> function, TaskOptions taskCreationOptions)
    {
        return new ScheduledTask<TResult>(function, taskCreationOptions, taskFactory, token, scheduler);
    }

    public ScheduledTask<TResult> Create<TResult>(Func<TResult> function, CancellationToken cancelToken)
    {
        return new ScheduledTask<TResult>(function, taskFactory, cancelToken, scheduler);
    }

    public ScheduledTask<TResult> Create<TResult>(Func<TResult> function, TaskOptions taskCreationOptions, CancellationToken cancelToken)
    {
        return new ScheduledTask<TResult>(function, taskCreationOptions, taskFactory, cancelToken, scheduler);
    }

    public ScheduledTask<TResult> Create<TResult>(Func<object, TResult> function, object state)
    {
        return new ScheduledTask<TResult>(function, state, taskFactory, token, scheduler);
    }

    public ScheduledTask<TResult> Create<TResult>(Func<object, TResult> function, object state, CancellationToken cancelToken)
    {
        return new ScheduledTask<TResult>(function, state, taskFactory, cancelToken, scheduler);
    }

    public ScheduledTask<TResult> Create<TResult>(Func<object, TResult> function, object state, TaskOptions taskCreationOptions)
    {
        return new ScheduledTask<TResult>(function, state, taskCreationOptions, taskFactory, token, scheduler);
    }

    public ScheduledTask<TResult> Create<TResult>(Func<object, TResult> function, object state, TaskOptions taskCreationOptions, CancellationToken cancelToken)
    {
        return new ScheduledTask<TResult>(function, state, taskCreationOptions, taskFactory, cancelToken, scheduler);
    }

    /// <summary>
    /// Each CreateAndStart builds through the matching Create overload, so arguments reach the task
    /// the same way, and then calls bete on the task before returning it.
    /// </summary>
    public CompletionArgs CreateAndStart(Action action)
    {
        CompletionArgs task = Create(action);
        task.bete();
        return task;
    }

    public CompletionArgs CreateAndStart(Action action, TaskOptions taskCreationOptions)
    {
        CompletionArgs task = Create(action, taskCreationOptions);
        task.bete();
        return task;
    }

    public CompletionArgs CreateAndStart(Action action, CancellationToken cancelToken)
    {
        CompletionArgs task = Create(action, cancelToken);
        task.bete();
        return task;
    }

    public CompletionArgs CreateAndStart(Action action, TaskOptions taskCreationOptions, CancellationToken cancelToken)
    {
        CompletionArgs task = Create(action, taskCreationOptions, cancelToken);
        task.bete();
        return task;
    }

    public CompletionArgs CreateAndStart(Action<object> action, object state)
    {
        CompletionArgs task = Create(action, state);
        task.bete();
        return task;
    }

    public CompletionArgs CreateAndStart(Action<object> action, object state, CancellationToken cancelToken)
    {
        CompletionArgs task = Create(action, state, cancelToken);
        task.bete();
        return task;
    }

    public CompletionArgs CreateAndStart(Action<object> action, object state, TaskOptions taskCreationOptions)
    {
        CompletionArgs task = Create(action, state, taskCreationOptions);
        task.bete();
        return task;
    }

    public CompletionArgs CreateAndStart(Action<object> action, object state, TaskOptions taskCreationOptions, CancellationToken cancelToken)
    {
        CompletionArgs task = Create(action, state, taskCreationOptions, cancelToken);
        task.bete();
        return task;
    }

    /// <summary>
    /// Combines the tasks using the factory's default token, even when WaitAll was given another
    /// one. The per-call token reaches only besy.
    /// </summary>
    public CompletionArgs WhenAll(CompletionArgs[] tasks)
    {
        return CompletionArgs.cjg.bewq(tasks, taskFactory, token, scheduler);
    }

    /// <summary>
    /// The int timeout is in milliseconds, and -1 (Timeout.Infinite) means no limit.
    /// </summary>
    public bool WaitAll(CompletionArgs[] tasks, int timeout)
    {
        return WaitAll(tasks, timeout, token);
    }

    public bool WaitAll(CompletionArgs[] tasks, TimeSpan timeout)
    {
        return WaitAll(tasks, ToMilliseconds(timeout), token);
    }

    /// <summary>
    /// Overloads without a timeout pass Timeout.Infinite. The void ones drop the bool that besy
    /// returns.
    /// </summary>
    public void WaitAll(CompletionArgs[] tasks)
    {
        WaitAll(tasks, Timeout.Infinite, token);
    }

    public void WaitAll(CompletionArgs[] tasks, CancellationToken cancelToken)
    {
        WaitAll(tasks, Timeout.Infinite, cancelToken);
    }

    public bool WaitAll(CompletionArgs[] tasks, TimeSpan timeout, CancellationToken cancelToken)
    {
        return WaitAll(tasks, ToMilliseconds(timeout), cancelToken);
    }

    public bool WaitAll(CompletionArgs[] tasks, int timeout, CancellationToken cancelToken)
    {
        // The checks run in this order: null array, timeout below -1, then cancellation. So a
        // cancelled token throws even for an empty array, while an empty array with a live token
        // returns true without calling WhenAll.
        if (tasks == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580262589));
        if (timeout < -1)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580262582));
        cancelToken.ThrowIfCancellationRequested();
        if (tasks.Length == 0)
            return true;

        return WhenAll(tasks).besy(timeout, cancelToken);
    }

    public CompletionArgs Delay(int timeout)
    {
        return Delay(timeout, token);
    }

    public CompletionArgs Delay(TimeSpan timeout)
    {
        return Delay(timeout, token);
    }

    public CompletionArgs Delay(TimeSpan timeout, CancellationToken cancelToken)
    {
        return Delay(ToMilliseconds(timeout), cancelToken);
    }

    /// <summary>
    /// Every Delay overload ends here. The converted milliseconds go straight to ciu.beve, with no
    /// range check of their own.
    /// </summary>
    public CompletionArgs Delay(int timeout, CancellationToken cancelToken)
    {
        return CompletionArgs.ciu.beve(timeout, taskFactory, cancelToken, scheduler);
    }

    internal ParallelExecutor GetSequencer()
    {
        return sequencer;
    }

    /// <summary>
    /// Converts a TimeSpan to whole milliseconds that fit in an int, so the int overloads can share
    /// one code path.
    /// </summary>
    private static int ToMilliseconds(TimeSpan timeout)
    {
        // A negative span is truncated to whole milliseconds, so TimeSpan.FromMilliseconds(-1)
        // maps to Timeout.Infinite (-1); any value below -1 is rejected later by WaitAll.
        if (timeout < TimeSpan.Zero)
            return (int)Math.Max((long)timeout.TotalMilliseconds, int.MinValue);
        // Example: 2.5 s gives 2500 and 1.9 ms truncates to 1. 30 days is 2,592,000,000 ms, which
        // is above int.MaxValue (2,147,483,647), so it is clamped to int.MaxValue.
        double total = timeout.TotalMilliseconds;
        return total > int.MaxValue ? int.MaxValue : (int)total;
    }
}
