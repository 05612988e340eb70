/*
 * Creates, starts, combines and waits on jobs that all share one RunContext and IScheduler, with a
 * default CancellationToken used by any overload that takes none. The CreateJob overloads only
 * construct a Completion or Deferred<TResult>. RunJob builds the same objects through CreateJob
 * and then calls byet on each before returning it. WaitAll checks its arguments, combines the jobs
 * through CombineJobs and waits on the combination with byeo, while CreateDelay hands a delay to
 * Completion.hio. A SchedulerCore built with this factory is exposed through GetCore.
 */
using System;
using System.Threading;

internal sealed class WorkFactory
{
    /// <summary>
    /// Token used by every overload that has no CancellationToken parameter.
    /// </summary>
    private readonly CancellationToken defaultToken;

    private readonly IScheduler scheduler;

    private readonly RunContext context;

    private readonly SchedulerCore core;

    /// <summary>
    /// The constructor arguments are stored as given, and the SchedulerCore receives this factory
    /// and the same token, so one core is built per factory.
    /// </summary>
    public WorkFactory(RunContext taskScheduler, CancellationToken cancellationToken, IScheduler stateObject)
    {
        context = taskScheduler;
        defaultToken = cancellationToken;
        scheduler = stateObject;
        core = new SchedulerCore(this, cancellationToken);
    }

    /// <summary>
    /// The CreateJob overloads differ only in which of action or function, state, PayloadSource and
    /// token they forward. A missing token becomes defaultToken, and context and scheduler always
    /// come from this factory.
    /// </summary>
    public Completion CreateJob(Action action)
    {
        return new Completion(action, context, defaultToken, scheduler);
    }

    public Completion CreateJob(Action action, PayloadSource creationOptions)
    {
        return new Completion(action, creationOptions, context, defaultToken, scheduler);
    }

    public Completion CreateJob(Action action, CancellationToken cancellationToken)
    {
        return new Completion(action, context, cancellationToken, scheduler);
    }

    public Completion CreateJob(Action action, PayloadSource creationOptions, CancellationToken cancellationToken)
    {
        return new Completion(action, creationOptions, context, cancellationToken, scheduler);
    }

    public Completion CreateJob(Action<object> action, object state)
    {
        return new Completion(action, state, context, defaultToken, scheduler);
    }

    public Completion CreateJob(Action<object> action, object state, CancellationToken cancellationToken)
    {
        return new Completion(action, state, context, cancellationToken, scheduler);
    }

    public Completion CreateJob(Action<object> action, object state, PayloadSource creationOptions)
    {
        return new Completion(action, state, creationOptions, context, defaultToken, scheduler);
    }

    public Completion CreateJob(Action<object> action, object state, PayloadSource creationOptions, CancellationToken cancellationToken)
    {
        return new Completion(action, state, creationOptions, context, cancellationToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<TResult> function)
    {
        return new Deferred<TResult>(function, context, defaultToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<TResult> function, PayloadSource creationOptions)
    {
        return new Deferred<TResult>(function, creationOptions, context, defaultToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<TResult> function, CancellationToken cancellationToken)
    {
        return new Deferred<TResult>(function, context, cancellationToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<TResult> function, PayloadSource creationOptions, CancellationToken cancellationToken)
    {
        return new Deferred<TResult>(function, creationOptions, context, cancellationToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<object, TResult> function, object state)
    {
        return new Deferred<TResult>(function, state, context, defaultToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<object, TResult> function, object state, CancellationToken cancellationToken)
    {
        return new Deferred<TResult>(function, state, context, cancellationToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<object, TResult> function, object state, PayloadSource creationOptions)
    {
        return new Deferred<TResult>(function, state, creationOptions, context, defaultToken, scheduler);
    }

    public Deferred<TResult> CreateJob<TResult>(Func<object, TResult> function, object state, PayloadSource creationOptions, CancellationToken cancellationToken)
    {
        return new Deferred<TResult>(function, state, creationOptions, context, cancellationToken, scheduler);
    }

    /// <summary>
    /// Each RunJob overload returns the job it created after calling byet on it, so the caller gets
    /// the same object CreateJob would give, with that call already made.
    /// </summary>
    public Completion RunJob(Action action)
    {
        Completion task = CreateJob(action);
        task.byet();
        return task;
    }

    public Completion RunJob(Action action, PayloadSource creationOptions)
    {
        Completion task = CreateJob(action, creationOptions);
        task.byet();
        return task;
    }

    public Completion RunJob(Action action, CancellationToken cancellationToken)
    {
        Completion task = CreateJob(action, cancellationToken);
        task.byet();
        return task;
    }

    public Completion RunJob(Action action, PayloadSource creationOptions, CancellationToken cancellationToken)
    {
        Completion task = CreateJob(action, creationOptions, cancellationToken);
        task.byet();
        return task;
    }

    public Completion RunJob(Action<object> action, object state)
    {
        Completion task = CreateJob(action, state);
        task.byet();
        return task;
    }

    public Completion RunJob(Action<object> action, object state, CancellationToken cancellationToken)
    {
        Completion task = CreateJob(action, state, cancellationToken);
        task.byet();
        return task;
    }

    public Completion RunJob(Action<object> action, object state, PayloadSource creationOptions)
    {
        Completion task = CreateJob(action, state, creationOptions);
        task.byet();
        return task;
    }

    public Completion RunJob(Action<object> action, object state, PayloadSource creationOptions, CancellationToken cancellationToken)
    {
        Completion task = CreateJob(action, state, creationOptions, cancellationToken);
        task.byet();
        return task;
    }

    /// <summary>
    /// The combination is built over the given array with this factory's context, default token and
    /// scheduler.
    /// </summary>
    public Completion CombineJobs(Completion[] tasks)
    {
        return Completion.him.byhb(tasks, context, defaultToken, scheduler);
    }

    /// <summary>
    /// Overloads without a timeout pass -1, the lowest value the full WaitAll accepts.
    /// </summary>
    public void WaitAll(Completion[] tasks)
    {
        WaitAll(tasks, -1, defaultToken);
    }

    /// <summary>
    /// TotalMilliseconds is cast to int, so fractions are dropped: a 2.5 ms TimeSpan is passed as
    /// 2.
    /// </summary>
    public bool WaitAll(Completion[] tasks, TimeSpan timeout)
    {
        return WaitAll(tasks, (int)timeout.TotalMilliseconds, defaultToken);
    }

    public bool WaitAll(Completion[] tasks, int millisecondsTimeout)
    {
        return WaitAll(tasks, millisecondsTimeout, defaultToken);
    }

    public void WaitAll(Completion[] tasks, CancellationToken cancellationToken)
    {
        WaitAll(tasks, -1, cancellationToken);
    }

    public bool WaitAll(Completion[] tasks, TimeSpan timeout, CancellationToken cancellationToken)
    {
        return WaitAll(tasks, (int)timeout.TotalMilliseconds, cancellationToken);
    }

    /// <summary>
    /// Checks run in this order: null array, then timeout below -1, then a cancelled token. A
    /// cancelled token throws OperationCanceledException even when the array is empty.
    /// </summary>
    public bool WaitAll(Completion[] tasks, int millisecondsTimeout, CancellationToken cancellationToken)
    {
        if (tasks == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845072126));
        }

        if (millisecondsTimeout < -1)
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-845072105));
        }

        cancellationToken.ThrowIfCancellationRequested();
        // An empty array counts as all complete and returns true without building a combined job.
        if (tasks.Length == 0)
        {
            return true;
        }

        // The result is whatever byeo reports for the combined job, given the same timeout and
        // token.
        return CombineJobs(tasks).byeo(millisecondsTimeout, cancellationToken);
    }

    public Completion CreateDelay(TimeSpan delay)
    {
        return CreateDelay(delay, defaultToken);
    }

    public Completion CreateDelay(TimeSpan delay, CancellationToken cancellationToken)
    {
        // As in WaitAll, the TimeSpan becomes whole milliseconds by dropping the fraction.
        return CreateDelay((int)delay.TotalMilliseconds, cancellationToken);
    }

    public Completion CreateDelay(int millisecondsDelay)
    {
        return CreateDelay(millisecondsDelay, defaultToken);
    }

    /// <summary>
    /// No range check is done here. The delay value and token go straight to Completion.hio.byhe
    /// along with this factory's context and scheduler.
    /// </summary>
    public Completion CreateDelay(int millisecondsDelay, CancellationToken cancellationToken)
    {
        return Completion.hio.byhe(millisecondsDelay, context, cancellationToken, scheduler);
    }

    /// <summary>
    /// Returns the SchedulerCore made in the constructor, the same instance on every call.
    /// </summary>
    internal SchedulerCore GetCore()
    {
        return core;
    }
}
