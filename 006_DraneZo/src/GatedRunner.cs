/*
 * Runs a job that drains a shared queue into a sink and reports to a target frame sink. Only one
 * run can be active at a time.
 */
using System;
using System.Threading;

internal sealed class GatedRunner : JobRunner, IGenericProvider<ResizableBox>, IBoundedCounter<ResizableBox>
{
    private IFrameSink<ResizableBox> target;

    private volatile int activeCount;

    private readonly object syncRoot = new object();

    public GatedRunner(SharedQueue a)
        : base(a, null)
    {
    }

    public IFrameSink<ResizableBox> get_Target()
    {
        return this.target;
    }

    public void set_Target(IFrameSink<ResizableBox> a)
    {
        this.target = a;
    }

    /// <summary>
    /// The active limit is fixed at 1, so at most one Reset call drains the queue at once.
    /// </summary>
    public int GetCount()
    {
        return 1;
    }

    public void SetCount(int a)
    {
    }

    public override void Reset()
    {
        // A target must be set before running, because progress, failure and completion are all
        // reported to it.
        if (this.target == null) {
            throw new ArgumentException(StringTable5.Lookup(-844198007));
        }

        // When another run is already active this call returns at once without touching the queue.
        if (!this.TryEnter()) {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }

        try {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            IByteBuffer a = null;
            // Items are taken until a closed one arrives. The loop also stops when the target is
            // cancelled or full, or when the sink rejects an item.
            while (!(a = this.GetSharedQueue().GetQueue().Take()).IsClosed()) {
                if (this.target.IsCancelled() || !this.GetSink().Process(a) || this.target.IsFull()) {
                    break;
                }
            }
        } catch (Exception ex) {
            // An exception only reports failure to the target; flushing and completion still
            // follow.
            this.target.Fail(ex);
        }

        try {
            this.GetSink().Flush();
            this.target.Complete();
        } finally {
            // The active count is decremented in finally, so a throwing Flush or Complete still
            // frees the slot for the next run.
            lock (this.syncRoot) {
                this.activeCount--;
            }
        }
        TraceLog.Write(StringTable5.Lookup(-844750478), this);
    }

    private bool TryEnter()
    {
        // A quick check outside the lock; the real check and increment happen under syncRoot so
        // two threads cannot both enter.
        if (this.activeCount > this.GetCount()) {
            return false;
        }

        while (true) {
            try {
                lock (this.syncRoot) {
                    if (this.activeCount < this.GetCount()) {
                        this.activeCount++;
                        return true;
                    }

                    return false;
                }
            } catch (ThreadInterruptedException) {
            }
        }
    }

    internal override void PublishEvent(ResizableBox a)
    {
        // Locked boxes are not published.
        if (a.IsLocked()) {
            return;
        }

        // The target hands out the id, and its second part is embedded in the label sent with the
        // box.
        IntPair b = this.target.NextId();
        this.target.Publish(b, a, StringTable5.Lookup(-844197969) + b.GetSecond() + StringTable5.Lookup(-844199866), this);
    }
}
