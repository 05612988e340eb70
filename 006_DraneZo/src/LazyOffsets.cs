/*
 * Keeps a second set of offsets derived from a source LocaTable, counting only the entries that
 * the attached document's cache includes. Observer callbacks only mark the list stale, and the
 * offsets are recomputed on the next GetOffsets. Attach must run before the first GetOffsets,
 * since the rebuild reads the document's cache.
 */
#nullable disable
using System;
using System.Threading;

internal sealed class LazyOffsets : LocaTable, IEventSink, IValueSink, IEventSink4
{
    private object syncRoot = new object();
    private bool dirty = true;
    private int version;
    private TrackedDocument document;
    private LocaTable.OffsetsList offsets;
    private LocaTable source;

    internal LazyOffsets(LocaTable a) : base(a.GetContainer(), 0, 0U, 0U)
    {
        this.offsets = new LocaTable.OffsetsList(a.GetOffsets().Count);
        for (int index = 0; index < a.GetOffsets().Count; ++index)
            this.offsets.Add(0U);
        this.source = a;
    }

    internal void Attach(TrackedDocument a)
    {
        this.document = a;
        a.GetObservers().EventSinks.Add((IEventSink) this);
        a.GetObservers().ChangeSinks.Add((IEventSink4) this);
        a.GetObservers().ValueSinks.Add((IValueSink) this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override LocaTable.OffsetsList GetOffsets()
    {
        this.EnsureOffsets();
        return this.offsets;
    }

    private void EnsureOffsets()
    {
        if (!this.dirty)
            return;
        lock (this.syncRoot)
        {
            if (!this.dirty)
                return;
            // The version is read atomically before the rebuild and checked after it; a change
            // made in the meantime leaves the list dirty, so the next call rebuilds again.
            int seen = Interlocked.CompareExchange(ref this.version, 0, 0);
            uint num1 = 0;
            // Each offset is the sum of the included source lengths before it. With source offsets
            // 0,10,25,40 and entries 0 and 2 included, the result is 0,10,10,25.
            for (int index = 0; index < this.offsets.Count; ++index)
            {
                this.offsets[index] = num1;
                if (this.document.GetCache().IsIncluded(index))
                {
                    this.offsets[index] = num1;
                    uint num2 = this.source.GetOffsets()[index];
                    uint num3 = this.source.GetOffsets()[index + 1] - num2;
                    num1 += num3;
                }
            }
            this.dirty = false;
            if (Interlocked.CompareExchange(ref this.version, 0, 0) != seen)
                this.dirty = true;
        }
    }

    private void MarkDirty()
    {
        Interlocked.Increment(ref this.version);
        this.dirty = true;
    }

    void IEventSink4.OnChanged(object a, DataEventArgs b) => this.MarkDirty();

    void IValueSink.Accept(object a) => this.MarkDirty();

    void IEventSink.OnEvent(object a, DataEventArgs b) => this.MarkDirty();
}
