/// <summary>
/// Builds IPage and fkv&lt;TResult&gt; work items that share one scheduler and one options object
/// fixed at construction, and offers grouped waiting and delays over them. The Create overloads
/// pass the action or function, optional state, optional eur flags and a token straight to the
/// matching constructor. That token is either the runner's default or one given by the caller. The
/// CreateAndStart overloads call Create, then call emfd on the result and return it. WaitAll checks
/// its arguments, combines the pages through WhenAll and waits through emey. A single zbd waiter is
/// made per runner and handed out by GetWaiter.
/// </summary>
internal sealed class TaskRunner {
    /// <summary>
    /// Default token for every overload without a token parameter; a token argument replaces it for
    /// that one call only.
    /// </summary>
    private readonly System.Threading.CancellationToken cancellationToken;
    private readonly SaveFormat2 options;
    private readonly cez scheduler;
    private readonly zbd waiter;
    public TaskRunner(cez scheduler, System.Threading.CancellationToken cancellationToken, SaveFormat2 options) {
        this.scheduler = scheduler;
        this.cancellationToken = cancellationToken;
        this.options = options;
        // Built last and given this runner, so scheduler, token and options are already assigned
        // when zbd's constructor receives it.
        waiter = new zbd(this, cancellationToken);
    }
    /// <summary>
    /// The Create variants differ only in which constructor overload they pick; none calls emfd,
    /// which is the step CreateAndStart adds.
    /// </summary>
    public IPage Create(System.Action action) {
        return new IPage(action, scheduler, cancellationToken, options);
    }
    public IPage Create(System.Action action, eur flags) {
        return new IPage(action, flags, scheduler, cancellationToken, options);
    }
    public IPage Create(System.Action action, System.Threading.CancellationToken token) {
        return new IPage(action, scheduler, token, options);
    }
    public IPage Create(System.Action action, eur flags, System.Threading.CancellationToken token) {
        return new IPage(action, flags, scheduler, token, options);
    }
    public IPage Create(System.Action<object> action, object state) {
        return new IPage(action, state, scheduler, cancellationToken, options);
    }
    public IPage Create(System.Action<object> action, object state, System.Threading.CancellationToken token) {
        return new IPage(action, state, scheduler, token, options);
    }
    public IPage Create(System.Action<object> action, object state, eur flags) {
        return new IPage(action, state, flags, scheduler, cancellationToken, options);
    }
    public IPage Create(System.Action<object> action, object state, eur flags, System.Threading.CancellationToken token) {
        return new IPage(action, state, flags, scheduler, token, options);
    }
    /// <summary>
    /// The function variants build fkv&lt;TResult&gt; instead of IPage, with the same choice of
    /// state, flags and token.
    /// </summary>
    public fkv<TResult> Create<TResult>(System.Func<TResult> function) {
        return new fkv<TResult>(function, scheduler, cancellationToken, options);
    }
    public fkv<TResult> Create<TResult>(System.Func<TResult> function, eur flags) {
        return new fkv<TResult>(function, flags, scheduler, cancellationToken, options);
    }
    public fkv<TResult> Create<TResult>(System.Func<TResult> function, System.Threading.CancellationToken token) {
        return new fkv<TResult>(function, scheduler, token, options);
    }
    public fkv<TResult> Create<TResult>(System.Func<TResult> function, eur flags, System.Threading.CancellationToken token) {
        return new fkv<TResult>(function, flags, scheduler, token, options);
    }
    public fkv<TResult> Create<TResult>(System.Func<object, TResult> function, object state) {
        return new fkv<TResult>(function, state, scheduler, cancellationToken, options);
    }
    public fkv<TResult> Create<TResult>(System.Func<object, TResult> function, object state, System.Threading.CancellationToken token) {
        return new fkv<TResult>(function, state, scheduler, token, options);
    }
    public fkv<TResult> Create<TResult>(System.Func<object, TResult> function, object state, eur flags) {
        return new fkv<TResult>(function, state, flags, scheduler, cancellationToken, options);
    }
    public fkv<TResult> Create<TResult>(System.Func<object, TResult> function, object state, eur flags, System.Threading.CancellationToken token) {
        return new fkv<TResult>(function, state, flags, scheduler, token, options);
    }
    /// <summary>
    /// emfd runs on the new item before it is returned; if emfd throws, the item is never handed
    /// back.
    /// </summary>
    public IPage CreateAndStart(System.Action action) {
        IPage r = Create(action);
        r.emfd();
        return r;
    }
    public IPage CreateAndStart(System.Action action, eur flags) {
        IPage r = Create(action, flags);
        r.emfd();
        return r;
    }
    public IPage CreateAndStart(System.Action action, System.Threading.CancellationToken token) {
        IPage r = Create(action, token);
        r.emfd();
        return r;
    }
    public IPage CreateAndStart(System.Action action, eur flags, System.Threading.CancellationToken token) {
        IPage r = Create(action, flags, token);
        r.emfd();
        return r;
    }
    public IPage CreateAndStart(System.Action<object> action, object state) {
        IPage r = Create(action, state);
        r.emfd();
        return r;
    }
    public IPage CreateAndStart(System.Action<object> action, object state, System.Threading.CancellationToken token) {
        IPage r = Create(action, state, token);
        r.emfd();
        return r;
    }
    public IPage CreateAndStart(System.Action<object> action, object state, eur flags) {
        IPage r = Create(action, state, flags);
        r.emfd();
        return r;
    }
    public IPage CreateAndStart(System.Action<object> action, object state, eur flags, System.Threading.CancellationToken token) {
        IPage r = Create(action, state, flags, token);
        r.emfd();
        return r;
    }
    /// <summary>
    /// Combines pages with the runner's scheduler, default token and options, even when a caller of
    /// WaitAll supplied its own token.
    /// </summary>
    public IPage WhenAll(IPage[] pages) {
        return IPage.roa.emii(pages, scheduler, cancellationToken, options);
    }
    /// <summary>
    /// Passes -1, the value .NET uses for Timeout.Infinite, with the default token, and discards
    /// the bool result.
    /// </summary>
    public void WaitAll(IPage[] pages) {
        WaitAll(pages, -1, cancellationToken);
    }
    /// <summary>
    /// The int cast truncates TotalMilliseconds, so 2.7 ms becomes 2; a span of -5 ms becomes -5
    /// and is rejected by the range check.
    /// </summary>
    public bool WaitAll(IPage[] pages, System.TimeSpan timeout) {
        return WaitAll(pages, (int)timeout.TotalMilliseconds, cancellationToken);
    }
    public bool WaitAll(IPage[] pages, int millisecondsTimeout) {
        return WaitAll(pages, millisecondsTimeout, cancellationToken);
    }
    public void WaitAll(IPage[] pages, System.Threading.CancellationToken token) {
        WaitAll(pages, -1, token);
    }
    public bool WaitAll(IPage[] pages, System.TimeSpan timeout, System.Threading.CancellationToken token) {
        return WaitAll(pages, (int)timeout.TotalMilliseconds, token);
    }
    /// <summary>
    /// Checks run in this order: null array, timeout below -1, then cancellation. An already
    /// canceled token therefore throws even for an empty array. Otherwise an empty array returns
    /// true without building a combined page.
    /// </summary>
    public bool WaitAll(IPage[] pages, int millisecondsTimeout, System.Threading.CancellationToken token) {
        if (pages == null) {
            throw new System.ArgumentNullException(StringTable.amnu(-293410943));
        }
        if (millisecondsTimeout < -1) {
            throw new System.ArgumentOutOfRangeException(StringTable.amnu(-293410924));
        }
        token.ThrowIfCancellationRequested();
        if (pages.Length == 0) {
            return true;
        }
        // The combined page carries the runner's default token, while emey waits with the token
        // passed to this call.
        return WhenAll(pages).emey(millisecondsTimeout, token);
    }
    public IPage Delay(System.TimeSpan delay) {
        return Delay(delay, cancellationToken);
    }
    public IPage Delay(System.TimeSpan delay, System.Threading.CancellationToken token) {
        return Delay((int)delay.TotalMilliseconds, token);
    }
    public IPage Delay(int millisecondsDelay) {
        return Delay(millisecondsDelay, cancellationToken);
    }
    /// <summary>
    /// TimeSpan overloads reach here already truncated to whole milliseconds; the value goes to
    /// rnx.emia with no range check here, unlike WaitAll.
    /// </summary>
    public IPage Delay(int millisecondsDelay, System.Threading.CancellationToken token) {
        int num = millisecondsDelay;
        return IPage.rnx.emia(num, scheduler, token, options);
    }
    /// <summary>
    /// Returns the one zbd created in the constructor, so every call yields the same instance.
    /// </summary>
    internal zbd GetWaiter() {
        return waiter;
    }
}
