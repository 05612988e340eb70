/*
 * Runs operations on one long-running worker job that the constructor starts. The Attach and
 * EnqueueWithState overloads create an operation through the item factory and hand it to
 * AttachTask. AttachTask checks the operation, files it in a MultiQueue under its scheduler key
 * and sets an auto-reset signal. The worker waits on that signal, runs one operation at a time,
 * drains whatever Dequeue still returns, ticks the time source, and waits again when paused or
 * idle. Pause, activity and disposal are bit flags in one integer changed by compare-and-swap.
 */
using System;
using System.Threading;

internal sealed class WorkQueue2 : IDisposable
{
    /// <summary>
    /// 9 includes FlagNotStarted, which MarkStarted clears.
    /// </summary>
    private const int InitialState = 9;
    private const int FlagNotStarted = 1;
    private const int FlagWaiting = 2;
    private const int FlagActive = 4;
    private const int FlagExecuting = 16;
    private const int FlagPaused = 256;
    private const int FlagDisposing = 65536;
    private const int FlagDisposed = 131072;
    /// <summary>
    /// Either flag counts as disposed, so every check sees disposal as soon as DisposeCore sets
    /// FlagDisposing.
    /// </summary>
    private const int DisposedMask = FlagDisposing | FlagDisposed;

    private MultiQueue _queue;
    private readonly WorkItemFactory _itemFactory;
    private readonly JobFactory _jobFactory;
    private CompletionArgs _worker;
    private readonly CancellationToken _cancellationToken;
    private readonly TimeSourceBase _timeSource;
    private readonly LogSinkBase _log;
    /// <summary>
    /// Volatile, so each read gets the latest flags; after construction, every write goes through
    /// TryUpdateState.
    /// </summary>
    private volatile int _state;
    /// <summary>
    /// Set only while an operation runs, on the worker or inside DrainQueue; null otherwise, and
    /// GetCurrentTask reports it.
    /// </summary>
    private PendingOperation _current;
    /// <summary>
    /// Stops DrainQueue from re-entering itself, for instance when an operation it runs calls
    /// ContinueWhile on the same thread.
    /// </summary>
    private bool _draining;
    /// <summary>
    /// Auto-reset, so each Set releases one WaitOne. DisposeCore swaps the field to null, so
    /// readers copy it to a local first.
    /// </summary>
    private EventWaitHandle _signal = new AutoResetEvent(false);
    private volatile Thread _workerThread;

    internal WorkQueue2(WorkItemFactory itemFactory, JobFactory jobFactory, CancellationToken cancellationToken, TimeSourceBase timeSource, LogSinkBase log)
    {
        _itemFactory = itemFactory;
        _jobFactory = jobFactory;
        _cancellationToken = cancellationToken;
        _timeSource = timeSource;
        _log = log;
        // The queue receives these five keys in this order, plus the same time source that the
        // worker ticks.
        _queue = new MultiQueue(new LookupKey3[] { LookupKey3.SixthKey, LookupKey3.SecondKey, LookupKey3.FifthKey, LookupKey3.FourthKey, LookupKey3.ThirdKey }, timeSource);
        // The job starts before _state is assigned; RunLoop blocks on the signal until the first
        // Set, so it runs nothing yet.
        _worker = jobFactory.CreateAndStart(RunLoop, TaskOptions.LongRunning, cancellationToken);
        _state = InitialState;
    }

    internal PendingOperation GetCurrentTask()
    {
        return _current;
    }

    /// <summary>
    /// The Enqueue overloads only create the operation through the factory; unlike Attach, none of
    /// them adds it to this queue.
    /// </summary>
    public PendingOperation Enqueue(Action action, LookupKey3 key, object state)
    {
        return _itemFactory.Schedule(action, key, state);
    }

    public PendingOperation Enqueue(Expression expression, LookupKey3 key, object state)
    {
        return _itemFactory.ScheduleTask(expression, key, state);
    }

    public PendingOperation Enqueue(Action action, LookupKey3 key, object state, CancellationToken cancellationToken)
    {
        return _itemFactory.Schedule(action, key, state, cancellationToken);
    }

    public PendingOperation Enqueue(Expression expression, LookupKey3 key, object state, CancellationToken cancellationToken)
    {
        return _itemFactory.ScheduleTask(expression, key, state, cancellationToken);
    }

    public PendingOperation Attach(Action action, LookupKey3 key, object state)
    {
        PendingOperation operation = _itemFactory.Schedule(action, key, state);
        return AttachTask(operation);
    }

    public PendingOperation Attach(Expression expression, LookupKey3 key, object state)
    {
        PendingOperation operation = _itemFactory.ScheduleTask(expression, key, state);
        return AttachTask(operation);
    }

    public PendingOperation Attach(Action action, LookupKey3 key, object state, CancellationToken cancellationToken)
    {
        PendingOperation operation = _itemFactory.Schedule(action, key, state, cancellationToken);
        return AttachTask(operation);
    }

    public PendingOperation Attach(Expression expression, LookupKey3 key, object state, CancellationToken cancellationToken)
    {
        PendingOperation operation = _itemFactory.ScheduleTask(expression, key, state, cancellationToken);
        return AttachTask(operation);
    }

    /// <summary>
    /// Uses the factory's Start or StartTask instead of Schedule, then attaches the result the same
    /// way.
    /// </summary>
    public PendingOperation EnqueueWithState(Action action, object state)
    {
        PendingOperation operation = _itemFactory.Start(action, state);
        return AttachTask(operation);
    }

    public PendingOperation EnqueueWithState(Expression expression, object state)
    {
        PendingOperation operation = _itemFactory.StartTask(expression, state);
        return AttachTask(operation);
    }

    public PendingOperation EnqueueWithState(Action action, object state, CancellationToken cancellationToken)
    {
        PendingOperation operation = _itemFactory.Start(action, state, cancellationToken);
        return AttachTask(operation);
    }

    public PendingOperation EnqueueWithState(Expression expression, object state, CancellationToken cancellationToken)
    {
        PendingOperation operation = _itemFactory.StartTask(expression, state, cancellationToken);
        return AttachTask(operation);
    }

    public PendingOperation AttachTask(PendingOperation operation)
    {
        // The checks run in this order: disposal throws ObjectDisposedException; a completed,
        // started or already queued operation, or a cancelled queue token, throws
        // InvalidOperationException. All of them run before anything is enqueued.
        if (IsDisposed())
        {
            throw new ObjectDisposedException(StringDecoder2.GetString(1580241227));
        }
        if (operation.IsCompleted)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580241243));
        }
        if ((operation.GetStatus() & OperationStatus2.Started) != 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580241264));
        }
        if ((operation.GetStatus() & OperationStatus2.Queued) != 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580241182));
        }
        if (_cancellationToken.IsCancellationRequested)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580241215));
        }
        if (_log.IsEnabled(LogContext.Trace))
        {
            LogExtensions.WriteValueWithTag(_log, operation.GetId(), operation.GetScheduler());
        }
        _queue.Enqueue(operation, operation.GetScheduler());
        // No signal is sent while paused; Resume sends it later.
        if (!IsPaused())
        {
            _signal.Set();
        }
        return operation;
    }

    public CompletionArgs ContinueWhile(Func<bool> condition)
    {
        // Lets the caller step aside until condition returns true. It captures the operation
        // running now, if any, so that PollLoop can attach it again afterwards.
        PollingContext context = new PollingContext();
        context.Owner = this;
        context.Condition = condition;
        context.Captured = _current;
        // After disposal the captured operation's executor is still started, and the returned
        // completion is already cancelled.
        if (IsDisposed())
        {
            if (context.Captured != null)
            {
                context.Captured.StartExecutor();
            }
            context.Completion = new CompletionWrapper();
            context.Completion.SetCanceled(CancellationToken.None);
            return context.Completion.GetCompletion();
        }
        // Runs everything Dequeue yields before returning, on the caller's thread.
        DrainQueue();
        if (context.Captured != null)
        {
            context.Captured.StartExecutor();
        }
        context.Completion = new CompletionWrapper();
        // PollLoop runs as a separate job, and the caller gets the completion at once.
        _jobFactory.CreateAndStart(context.PollLoop);
        return context.Completion.GetCompletion();
    }

    /// <summary>
    /// Only sets FlagPaused: the worker then skips TryDequeue, but DrainQueue still runs each time
    /// the worker wakes.
    /// </summary>
    public void StartDraining()
    {
        TrySetPaused();
    }

    /// <summary>
    /// Clears FlagPaused and signals the worker so that it re-checks the queue.
    /// </summary>
    public void Resume()
    {
        ClearPausedAndSignal();
    }

    public void ClearQueue()
    {
        _queue.Clear();
    }

    private void RunLoop()
    {
        // Recorded first so DisposeCore can tell when it is running on the worker and must not
        // wait for it.
        _workerThread = Thread.CurrentThread;
        if (IsDisposed())
        {
            return;
        }
        // Nothing runs until the first Set, which comes from AttachTask, Resume or DisposeCore.
        _signal.WaitOne();
        MarkStarted();
        while (!_cancellationToken.IsCancellationRequested && !IsDisposed())
        {
            // TryDequeue fills the holder, and only one operation is taken per pass.
            ValueHolder26<PendingOperation> holder = new ValueHolder26<PendingOperation>();
            if (!IsPaused() && _queue.TryDequeue(holder))
            {
                PendingOperation operation = holder.Value;
                _current = operation;
                // FlagExecuting and _current frame the call for the duration of Execute.
                MarkExecuting();
                operation.Execute();
                ClearExecuting();
                _current = null;
            }
            // A disposal that happens during Execute ends the loop before any further draining.
            if (IsDisposed())
            {
                return;
            }
            // Drains regardless of the pause flag; _draining makes this call do nothing if a drain
            // is already under way.
            DrainQueue();
            _timeSource.Tick();
            // Waits only when paused or when the queue reports no pending work; otherwise the loop
            // goes straight on to the next TryDequeue.
            if (IsPaused() || !_queue.HasPendingWork())
            {
                MarkWaiting();
                // If the copy is null, the wait is skipped, and the loop condition then sees the
                // disposed flag and exits.
                EventWaitHandle signal = _signal;
                if (signal != null)
                {
                    if (IsDisposed())
                    {
                        return;
                    }
                    signal.WaitOne();
                }
                MarkActive();
            }
        }
    }

    private void DrainQueue()
    {
        if (_draining)
        {
            return;
        }
        _draining = true;
        while (true)
        {
            // The loop ends at the first null from Dequeue; FlagExecuting is not set for
            // operations run here.
            PendingOperation operation = _queue.Dequeue();
            if (operation == null)
            {
                break;
            }
            _current = operation;
            operation.Execute();
            _current = null;
        }
        _draining = false;
    }

    private bool IsPaused()
    {
        return (_state & FlagPaused) != 0;
    }

    private bool TrySetPaused()
    {
        return TryUpdateState(FlagPaused, true);
    }

    private void ClearPausedAndSignal()
    {
        TryUpdateState(FlagPaused, false);
        _signal.Set();
    }

    private void MarkStarted()
    {
        TryUpdateState(FlagNotStarted, false);
        TryUpdateState(FlagActive, true);
    }

    private void MarkActive()
    {
        TryUpdateState(FlagWaiting, false);
        TryUpdateState(FlagActive, true);
    }

    private void MarkWaiting()
    {
        TryUpdateState(FlagActive, false);
        TryUpdateState(FlagWaiting, true);
    }

    private void MarkExecuting()
    {
        TryUpdateState(FlagExecuting, true);
    }

    private void ClearExecuting()
    {
        TryUpdateState(FlagExecuting, false);
    }

    private bool IsDisposed()
    {
        return (_state & DisposedMask) != 0;
    }

    private bool TryUpdateState(int flag, bool set)
    {
        return TryUpdateState(flag, 0, set);
    }

    /// <summary>
    /// Only ever called with a blockingMask of 0, so the blocking check never stops an update.
    /// Example: setting FlagPaused on 9 gives 265, and clearing it gives 9 again.
    /// </summary>
    private bool TryUpdateState(int flag, int blockingMask, bool set)
    {
        int current = _state;
        if ((current & blockingMask) != 0)
        {
            return false;
        }
        // One compare-and-swap attempt; if another thread changed _state in the meantime, the slow
        // path retries.
        if (set)
        {
            if (Interlocked.CompareExchange(ref _state, current | flag, current) == current)
            {
                return true;
            }
        }
        else if (Interlocked.CompareExchange(ref _state, current & ~flag, current) == current)
        {
            return true;
        }
        return TryUpdateStateSlow(flag, blockingMask, set);
    }

    private bool TryUpdateStateSlow(int flag, int blockingMask, bool set)
    {
        int current = _state;
        while (true)
        {
            if ((current & blockingMask) != 0)
            {
                return false;
            }
            int observed = set
                ? Interlocked.CompareExchange(ref _state, current | flag, current)
                : Interlocked.CompareExchange(ref _state, current & ~flag, current);
            if (observed == current)
            {
                return true;
            }
            // Retries with the value the failed swap observed, so no extra read is needed; the
            // loop ends once no other write interleaves.
            current = observed;
        }
    }

    public void Dispose()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Sets FlagDisposing, takes the signal away, wakes the worker so it can see the flag and exit,
    /// waits for it unless called from the worker itself, and only then closes the handle; the
    /// worker reads the handle once and skips waiting once it has been taken away.
    /// </summary>
    protected void DisposeCore(bool disposing)
    {
        // A second call returns here, because FlagDisposing is already set.
        if (IsDisposed())
        {
            return;
        }
        if (disposing)
        {
            TryUpdateState(FlagDisposing, true);
            EventWaitHandle signal = _signal;
            EventWaitHandle previous = Interlocked.CompareExchange(ref _signal, null, signal);
            if (previous != null)
            {
                previous.Set();
            }
            // Waiting from the worker's own thread would block forever, since the worker cannot
            // finish while it sits in this call.
            if (!_worker.IsCompleted && Thread.CurrentThread != _workerThread)
            {
                _worker.Wait();
            }
            if (previous != null)
            {
                previous.Close();
                previous.Dispose();
            }
        }
        // With disposing false, only this flag is set; the worker and the handle are left alone.
        TryUpdateState(FlagDisposed, true);
    }

    /// <summary>
    /// Carries the state that one ContinueWhile call hands to its polling job.
    /// </summary>
    private sealed class PollingContext
    {
        public WorkQueue2 Owner;
        public Func<bool> Condition;
        public CompletionWrapper Completion;
        public PendingOperation Captured;

        internal void PollLoop()
        {
            // Checks the condition before cancellation and disposal; a cancelled delay Wait ends
            // the wait and the loop then sees the cancellation.
            while (!Condition() && !Owner._cancellationToken.IsCancellationRequested && !Owner.IsDisposed())
            {
                try
                {
                    Owner._jobFactory.Delay(10).Wait(Owner._cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
            }
            // Cancellation or disposal wins even if the condition has just become true.
            if (Owner._cancellationToken.IsCancellationRequested || Owner.IsDisposed())
            {
                Completion.SetCanceled(CancellationToken.None);
                return;
            }
            if (Captured != null)
            {
                // The captured operation goes through AttachTask again, with all of its checks.
                Owner.AttachTask(Captured);
            }
            Completion.Complete();
        }
    }
}
