using System.Threading;

/// <summary>
/// A bounded cache whose writes are serialized by a reentrant lock and retried when the limit is reached.
/// </summary>
internal sealed class RetryingWriter<T0> : BoundedCache<T0> where T0 : class
{
    /// <summary>
    /// The lock that guards writes.
    /// </summary>
    private readonly ReentrantMutex syncLock = new ReentrantMutex();


    /// <summary>
    /// Initializes a new instance of the <see cref="RetryingWriter{T0}" /> class.
    /// </summary>
    /// <param name="size">The size.</param>
    /// <param name="runner">The runner.</param>
    internal RetryingWriter(int size, PipelineRunner<T0> runner) : base(size, runner)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RetryingWriter{T0}" /> class.
    /// </summary>
    /// <param name="runner">The runner.</param>
    internal RetryingWriter(PipelineRunner<T0> runner) : base(runner)
    {
    }

    /// <summary>
    /// Gets the lock that guards writes.
    /// </summary>
    /// <returns>The lock.</returns>
    internal ReentrantMutex GetSyncLock() => syncLock;

    /// <summary>
    /// Writes the item, flushing and waiting while the limit is reached.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="item">The item.</param>
    /// <param name="message">The optional trace message.</param>
    /// <param name="state">The optional trace state.</param>
    public override void Write(AnnotationId id, T0 item, string message = null, object state = null)
    {
        // Each pass takes the lock afresh, so every exit path below must release it before
        // returning or looping again.
        while (true)
        {
            try
            {
                // An interrupt while waiting for the lock is logged and the pass restarts without
                // holding the lock.
                syncLock.Enter();
            }
            catch (ThreadInterruptedException)
            {
                TraceLog.WriteEntry(StringDecoder2.GetString(1580923670), this);
                continue;
            }

            // With no flusher there is nothing to drain, so the write always proceeds regardless
            // of the limit.
            if (GetFlusher() == null || IsWithinLimit(id.GetColumn()))
            {
                if (!string.IsNullOrEmpty(message) && state != null)
                    TraceLog.WriteEntry(message, state);

                Add(id.GetRow(), item);

                // The lock is released only after the item is added, so the limit check and the
                // add are atomic with respect to other writers.
                syncLock.Exit();

                return;
            }

            // At the limit with an empty cache, flushing cannot free space, so the generation is
            // advanced and the write retried.
            if (GetCount() == 0)
            {
                IncrementGeneration();

                syncLock.Exit();
            }
            else
            {
                // The lock is dropped before flushing and sleeping so that other threads can make
                // progress.
                syncLock.Exit();

                if (GetFlusher() == null)
                    return;

                FlushFlusher();
                try
                {
                    TraceLog.WriteEntry(StringDecoder2.GetString(1580923700), this);

                    // This sleep never ends on its own; only an interrupt from another thread
                    // wakes the writer to retry.
                    Thread.Sleep(Timeout.Infinite);
                }
                catch (ThreadInterruptedException)
                {
                    TraceLog.WriteEntry(StringDecoder2.GetString(1580923670), this);

                    continue;
                }
            }
        }
    }
}
