/// <summary>
/// Sink whose WriteWithRetry writes an item under a lock and can block afterwards. Each attempt
/// first checks fvin and stops if it is true. Under the lock, it writes through fvib when fvhy is
/// null or fvif accepts the pair's first value, and returns if fvic is still below fvhx; otherwise
/// it calls fvil and waits. Afterwards, or when the write was refused, a zero fvic triggers fvig
/// and a new attempt, while any other count sleeps until the thread is interrupted.
/// </summary>
internal sealed class RetryingWriter<TItem> : IFrameSink<TItem> where TItem : class
{
    /// <summary>
    /// Monitor.Wait in WriteWithRetry waits on this object, so only a Pulse on this same object, or
    /// an interrupt, wakes a waiting writer.
    /// </summary>
    private object syncRoot = new object();

    internal RetryingWriter(int capacity, ChainRunner<TItem> runner)
        : base(capacity, runner)
    {
    }

    internal RetryingWriter(ChainRunner<TItem> runner)
        : base(runner)
    {
    }

    public override void WriteWithRetry(IntPair pair, TItem item, string message = null, object argument = null)
    {
        bool lockTaken = false;
        object lockObject = null;
        while (true)
        {
            if (fvin())
            {
                TraceLog.Write(StringTable5.Lookup(-844418489), this);
                return;
            }
            try
            {
                lockTaken = false;
                try
                {
                    object currentLock = syncRoot;
                    lockObject = currentLock;
                    // lockTaken becomes true only once the lock is held, so the finally never
                    // exits a lock that this attempt did not take.
                    System.Threading.Monitor.Enter(currentLock, ref lockTaken);
                    if (fvhy() == null || fvif(pair.GetFirst()))
                    {
                        if (!string.IsNullOrEmpty(message) && argument != null)
                        {
                            TraceLog.Write(message, argument);
                        }
                        fvib(pair.GetSecond(), item);
                        // With fvhx at 4, a count of 3 after the write returns at once, while a
                        // count of 4 goes on to fvil and the wait.
                        if (fvhy() == null || fvic() < fvhx())
                        {
                            break;
                        }
                        fvil();
                        try
                        {
                            TraceLog.Write(StringTable5.Lookup(-844418453), this);
                            // Wait releases the lock while waiting, so other writers can proceed;
                            // Thread.Interrupt ends the wait, and that ends the retry loop.
                            System.Threading.Monitor.Wait(currentLock);
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {
                            TraceLog.Write(StringTable5.Lookup(-844418683), this);
                            break;
                        }
                    }
                    if (fvic() == 0)
                    {
                        TraceLog.Write(StringTable5.Lookup(-844418525), this);
                        fvig();
                        continue;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(lockObject);
                    }
                }
                TraceLog.Write(StringTable5.Lookup(-844418649), this);
                // Sleep(-1) never times out; only an interrupt, caught below, ends it and starts
                // another attempt.
                System.Threading.Thread.Sleep(-1);
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                TraceLog.Write(StringTable5.Lookup(-844418683), this);
            }
        }
    }
}
