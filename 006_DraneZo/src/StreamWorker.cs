/// <summary>
/// Base for workers that drain a ResolvedSymbol queue. Execute rents a buffer of bufferSize from
/// the repository pool and dequeues items while HasNext allows. It unwraps each item's value for
/// ProcessItem, then returns the buffer and calls OnCompleted. The static RunBatch copies two
/// fields of each dequeued pair into a two-slot buffer for an IColorMixer. When an exception
/// escapes, Execute always interrupts the queue with Continuation, RunBatch only after its first
/// dequeue, and both rethrow.
/// </summary>
internal abstract class StreamWorker
{
    private readonly Context6 repository;
    private readonly ResolvedSymbol queue;
    private readonly int bufferSize;

    protected abstract void ProcessItem(ScriptValue2[] buffer, ScriptValue2 item);

    protected StreamWorker(Context6 repository, ResolvedSymbol queue, int bufferSize)
    {
        this.repository = repository;
        this.queue = queue;
        this.bufferSize = bufferSize;
    }

    internal bool Execute()
    {
        ScriptValue2[] buffer = repository.ValuePool.Rent(bufferSize);
        // Execute returns true only when the queue ran empty before HasNext stopped the loop. With
        // the default HasNext, that is the only normal way out.
        bool isFirstOperatorCollection = false;
        try
        {
            while (HasNext())
            {
                ArrayObject current;
                if (!queue.TryDequeue(out current))
                {
                    isFirstOperatorCollection = true;
                    break;
                }

                ScriptValue2 next = current.Get(BindFlags.Value);

                ProcessItem(buffer, next);
            }
        }
        catch
        {
            // The queue is interrupted before the exception propagates, and OnCompleted is skipped
            // on this path.
            ReportError(ResultKind2.Continuation);
            throw;
        }
        finally
        {
            // The pooled buffer goes back to the pool on every path, including exceptions.
            repository.ValuePool.Return(buffer);
        }

        OnCompleted();

        return isFirstOperatorCollection;
    }

    protected void ReportError(ResultKind2 interruptionType)
    {
        queue.Interrupt(interruptionType);
    }

    /// <summary>
    /// The default never stops the loop. An override that returns false ends Execute early, and
    /// Execute then returns false.
    /// </summary>
    protected virtual bool HasNext()
    {
        return true;
    }

    protected virtual void OnCompleted()
    {
    }

    internal static void RunBatch(ArrayObject target, ResolvedSymbol stream, object state)
    {
        IColorMixer mixer = state as IColorMixer;
        if (mixer == null)
        {
            // A state that is not an IColorMixer is rejected before any buffer is rented.
            ThrowHelper2.ThrowNotAllowed(target.GetContext().GetRuntime(), StringDecoder2.GetString(1579487348));
        }

        ScriptValue2[] buffer = target.GetContext().ValuePool.Rent(2);
        // exitLoop is cleared at the first dequeued item, so a failure before that point rethrows
        // without interrupting the stream.
        bool exitLoop = true;
        try
        {
            while (true)
            {
                ArrayObject current;
                // An empty stream ends the batch normally, and finally still returns the buffer.
                if (!stream.TryDequeue(out current))
                    return;

                ScriptValue2 value = current.Get(BindFlags.Value);

                exitLoop = false;
                ArrayObject pair = value as ArrayObject;
                if (pair == null)
                {
                    ThrowHelper2.ThrowNotAllowed(target.GetContext().GetRuntime(), StringDecoder2.GetString(1579487259));
                }

                // Two well-known fields of each pair fill slots 0 and 1. The same two-slot buffer
                // is refilled for every pair.
                ScriptValue2 buffer1 = pair.Get(InternedText.WellKnownText11);
                ScriptValue2 buffer2 = pair.Get(InternedText.WellKnownText12);

                buffer[0] = buffer1;
                buffer[1] = buffer2;

                mixer.Mix(target, buffer);
            }
        }
        catch
        {
            if (!exitLoop)
            {
                stream.Interrupt(ResultKind2.Continuation);
            }

            throw;
        }
        finally
        {
            target.GetContext().ValuePool.Return(buffer);
        }
    }
}
