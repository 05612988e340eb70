using System;

/// <summary>
/// Represents a timer.<br />The IDisposable implementation is used to determine when the timer should end.
/// </summary>
internal sealed class ElapsedTimer2
{
    private readonly System.Diagnostics.Stopwatch z;

    /// <summary>
    /// The constructor is private so instances come only from StartNew, started, or Create, not
    /// started.
    /// </summary>
    private ElapsedTimer2()
    {
        z = new System.Diagnostics.Stopwatch();
    }
    /// <summary>
    /// Returns a started instance of <see cref="ElapsedTimer2" />.
    /// </summary>
    /// <returns>A started instance of <see cref="ElapsedTimer2" />.</returns>
    [System.Diagnostics.DebuggerStepThrough]
    public static ElapsedTimer2 StartNew()
    {
        ElapsedTimer2 result = new ElapsedTimer2();
        result.Start();
        return result;
    }
    /// <summary>
    /// Returns an unstarted instance of <see cref="ElapsedTimer2" />.
    /// </summary>
    /// <returns>An unstarted instance of <see cref="ElapsedTimer2" />.</returns>
    [System.Diagnostics.DebuggerStepThrough]
    public static ElapsedTimer2 Create()
    {
        return new ElapsedTimer2();
    }
    /// <summary>
    /// Starts the timer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public void Start()
    {
        z.Start();
    }
    /// <summary>
    /// Stops the timer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public void Stop()
    {
        z.Stop();
    }
    /// <summary>
    /// Resets the timer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public void Reset()
    {
        z.Reset();
    }
    /// <summary>
    /// Gets milliseconds elapsed.
    /// </summary>
    /// <returns>milliseconds elapsed.</returns>
    internal long ElapsedMilliseconds()
    {
        long result = z.ElapsedMilliseconds;
        return result;
    }
    /// <summary>
    /// Gets TimeSpan representing time elapsed.
    /// </summary>
    /// <returns>time elapsed.</returns>
    internal TimeSpan Elapsed()
    {
        TimeSpan result = z.Elapsed;
        return result;
    }
    /// <summary>
    /// Starts timing and returns an object that reports the elapsed milliseconds when disposed.
    /// </summary>
    /// <param name="doOnDispose">An action that gets executed with the elapsed milliseconds when the returned object is disposed</param>
    /// <returns>An object that ends the timing when disposed</returns>
    public static System.IDisposable Measure(Action<int> doOnDispose)
    {
        // This uses its own stopwatch, independent of any ElapsedTimer2 instance, so several
        // measurements can overlap.
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        ElapsedTimer2.ActionOnDispose respond = new ElapsedTimer2.ActionOnDispose(delegate
        {
            stopwatch.Stop();
            // The cast to int keeps the low 32 bits, so durations beyond about 24.8 days wrap to
            // wrong values.
            doOnDispose((int)stopwatch.ElapsedMilliseconds);
        });
        return respond;
    }

    private sealed class ActionOnDispose : IDisposable
    {
        private Action doOnDispose;
        public ActionOnDispose(Action doOnDispose)
        {
            this.doOnDispose = doOnDispose;
        }

        public void Dispose()
        {
            // Exchange clears the action atomically, so even concurrent or repeated Dispose calls
            // run the callback at most once.
            Action action = System.Threading.Interlocked.Exchange<Action>(ref doOnDispose, null);
            if (action != null)
            {
                action();
            }
        }
    }
}
