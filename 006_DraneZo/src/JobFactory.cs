/// <summary>
/// Builds and launches jobs that share one context, scheduler and default cancellation token, which
/// are fixed when the factory is constructed. Each Create overload forwards its delegate, optional
/// state, options and token to a Job2 or Job&lt;TResult&gt; constructor; StartJob overloads call
/// the matching Create and then cgjz before returning the job. WaitAll validates its arguments and
/// waits on a single job built by Combine, and Delay produces a job through Job2.iwj.cglx. TimeSpan
/// arguments are narrowed to int milliseconds by ToMilliseconds before reaching the int overloads.
/// </summary>
internal sealed class JobFactory
{
    /// <summary>
    /// Default token handed to every job, combined job and delay created through an overload that
    /// takes no token of its own.
    /// </summary>
    private readonly System.Threading.CancellationToken cancellationToken;
    private readonly IScheduler scheduler;
    private readonly JobContext context;
    private readonly JobQueue jobQueue;

    public JobFactory(JobContext context, System.Threading.CancellationToken cancellationToken, IScheduler scheduler)
    {
      this.context = context;
      this.cancellationToken = cancellationToken;
      this.scheduler = scheduler;
      // The queue is built with a reference back to this factory and the same default token, so it
      // can only exist once the other fields are assigned; GetJobQueue returns this one instance.
      jobQueue = new JobQueue(this, cancellationToken);
  }
    /// <summary>
    /// Overloads that take no token pass the factory's default token; the ones that take a token
    /// use it for that job instead, while context and scheduler always come from the factory.
    /// </summary>
    public Job2 Create(System.Action  action)
        => new Job2(action, context, cancellationToken, scheduler);

    public Job2 Create(System.Action  action, JobOptions options)
        => new Job2(action, options, context, cancellationToken, scheduler);

    public Job2 Create(System.Action  action, System.Threading.CancellationToken token)
        => new Job2(action, context, token, scheduler);

    public Job2 Create(System.Action  action, JobOptions options, System.Threading.CancellationToken token)
        => new Job2(action, options, context, token, scheduler);

    public Job2 Create(System.Action<object>  action, object state)
        => new Job2(action, state, context, cancellationToken, scheduler);

    public Job2 Create(System.Action<object>  action, object state, System.Threading.CancellationToken token)
        => new Job2(action, state, context, token, scheduler);

    public Job2 Create(System.Action<object>  action, object state, JobOptions options)
        => new Job2(action, state, options, context, cancellationToken, scheduler);

    public Job2 Create(System.Action<object>  action, object state, JobOptions options, System.Threading.CancellationToken token)
        => new Job2(action, state, options, context, token, scheduler);

    /// <summary>
    /// Same forwarding pattern as the Job2 overloads, but the delegate returns a value, so the job
    /// is typed by TResult.
    /// </summary>
    public Job<TResult> Create<TResult>(System.Func<TResult>  function)
        => new Job<TResult>(function, context, cancellationToken, scheduler);

    public Job<TResult> Create<TResult>(System.Func<TResult>  function, JobOptions options)
        => new Job<TResult>(function, options, context, cancellationToken, scheduler);

    public Job<TResult> Create<TResult>(System.Func<TResult>  function, System.Threading.CancellationToken token)
        => new Job<TResult>(function, context, token, scheduler);

    public Job<TResult> Create<TResult>(System.Func<TResult>  function, JobOptions options, System.Threading.CancellationToken token)
        => new Job<TResult>(function, options, context, token, scheduler);

    public Job<TResult> Create<TResult>(System.Func<object, TResult>  function, object state)
        => new Job<TResult>(function, state, context, cancellationToken, scheduler);

    public Job<TResult> Create<TResult>(System.Func<object, TResult>  function, object state, System.Threading.CancellationToken token)
        => new Job<TResult>(function, state, context, token, scheduler);

    public Job<TResult> Create<TResult>(System.Func<object, TResult>  function, object state, JobOptions options)
        => new Job<TResult>(function, state, options, context, cancellationToken, scheduler);

    public Job<TResult> Create<TResult>(System.Func<object, TResult>  function, object state, JobOptions options, System.Threading.CancellationToken token)
        => new Job<TResult>(function, state, options, context, token, scheduler);

    public Job2 StartJob(System.Action  action)
    {
      Job2 job = Create(action);
      job.cgjz();
      return job;
    }

    public Job2 StartJob(System.Action  action, JobOptions options)
    {
      Job2 job = Create(action, options);
      job.cgjz();
      return job;
    }

    public Job2 StartJob(System.Action  action, System.Threading.CancellationToken token)
    {
      Job2 job = Create(action, token);
      job.cgjz();
      return job;
    }

    public Job2 StartJob(System.Action  action, JobOptions options, System.Threading.CancellationToken token)
    {
      Job2 job = Create(action, options, token);
      job.cgjz();
      return job;
    }

    public Job2 StartJob(System.Action<object>  action, object state)
    {
      Job2 job = Create(action, state);
      job.cgjz();
      return job;
    }

    public Job2 StartJob(System.Action<object>  action, object state, System.Threading.CancellationToken token)
    {
      Job2 job = Create(action, state, token);
      job.cgjz();
      return job;
    }

    public Job2 StartJob(System.Action<object>  action, object state, JobOptions options)
    {
      Job2 job = Create(action, state, options);
      job.cgjz();
      return job;
    }

    public Job2 StartJob(System.Action<object>  action, object state, JobOptions options, System.Threading.CancellationToken token)
    {
      Job2 job = Create(action, state, options, token);
      job.cgjz();
      return job;
    }

    /// <summary>
    /// The combined job receives the factory's context, scheduler and default token, not any token
    /// given to the calling WaitAll.
    /// </summary>
    public Job2 Combine(Job2[]  jobs)
        => Job2.iwy.cgnk(jobs, context, cancellationToken, scheduler);

    /// <summary>
    /// Overloads without a timeout pass -1, the only negative value the full WaitAll accepts, and
    /// the void ones discard the returned bool.
    /// </summary>
    public void WaitAll(Job2[]  jobs)
        => WaitAll(jobs, -1, cancellationToken);

    public bool WaitAll(Job2[]  jobs, System.TimeSpan timeout)
        => WaitAll(jobs, ToMilliseconds(timeout), cancellationToken);

    public bool WaitAll(Job2[]  jobs, int millisecondsTimeout)
        => WaitAll(jobs, millisecondsTimeout, cancellationToken);

    public void WaitAll(Job2[]  jobs, System.Threading.CancellationToken token)
        => WaitAll(jobs, -1, token);

    public bool WaitAll(Job2[]  jobs, System.TimeSpan timeout, System.Threading.CancellationToken token)
        => WaitAll(jobs, ToMilliseconds(timeout), token);

    public bool WaitAll(Job2[]  jobs, int millisecondsTimeout, System.Threading.CancellationToken token)
    {
      if (jobs == null)
        throw new System.ArgumentNullException(ResourceStrings.dsku(9402258));

      if (millisecondsTimeout < -1)
        throw new System.ArgumentOutOfRangeException(ResourceStrings.dsku(9402255));

      // Cancellation is checked before the empty-array shortcut, so an already cancelled token
      // throws even when there is nothing to wait on.
      token.ThrowIfCancellationRequested();

      if (jobs.Length == 0) return true;

      // For non-empty input, the result is whatever cgju returns for the combined job under the
      // given timeout and token.
      return Combine(jobs).cgju(millisecondsTimeout, token);
    }

    public Job2 Delay(System.TimeSpan  delay)
        => Delay(delay, cancellationToken);

    public Job2 Delay(System.TimeSpan  delay, System.Threading.CancellationToken token)
        => Delay(ToMilliseconds(delay), token);

    public Job2 Delay(int  millisecondsDelay)
        => Delay(millisecondsDelay, cancellationToken);

    /// <summary>
    /// No range check on millisecondsDelay happens here; the value goes straight to Job2.iwj.cglx,
    /// whereas the TimeSpan overloads first clamp it through ToMilliseconds.
    /// </summary>
    public Job2 Delay(int  millisecondsDelay, System.Threading.CancellationToken token)
        => Job2.iwj.cglx(millisecondsDelay, context, token, scheduler);
    internal JobQueue GetJobQueue()
  {
      return this.jobQueue;
  }

    private static int ToMilliseconds(System.TimeSpan time)
    {
      // The cast truncates toward zero, so 1.9 ms becomes 1.
      long total = (long)time.TotalMilliseconds;
      if (total > int.MaxValue) return int.MaxValue;
      // Results: 3,000,000,000 ms clamps to int.MaxValue, -1 ms stays -1 so WaitAll accepts it,
      // and -5 ms becomes 0.
      return total < -1 ? 0 : (int)total;
    }
}
