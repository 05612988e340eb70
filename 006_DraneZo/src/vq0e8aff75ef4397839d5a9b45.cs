/*
 * Holds a list that returns its final element, a dispatcher that runs work items on the thread
 * pool or, for LongRunning items, on a new background thread, and a string-keyed flag map. Each
 * dispatched item enters the dispatcher's lock handle before scheduling and exits it after
 * running.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed class ItemList : List<Element>
{
    internal Element GetLast()
    {
        // Throws ArgumentOutOfRangeException on an empty list, since the index becomes -1.
        Element last = this[this.Count - 1];
        return last;
    }
}

internal sealed class WorkDispatcher : WorkQueueBase
{
    public WorkDispatcher()
    {
        lockHandle = Locks.Create();
    }

    protected sealed override void Dispatch(WorkItem item)
    {
        // Held across threads: the matching Exit runs in RunOnPool or RunOnDedicatedThread once
        // the item finishes.
        lockHandle.Enter();
        if ((item.GetOptions() & WorkOptions.LongRunning) != 0)
        {
            new Thread(new ParameterizedThreadStart(RunOnDedicatedThread))
            {
                IsBackground = true,
                Name = StringTable3.Get(561072192)
            }.Start((object)item);
            return;
        }
        ThreadPool.QueueUserWorkItem(new WaitCallback(RunOnPool), (object)item);
    }

    protected sealed override bool TryExecuteInline(WorkItem item, bool wasQueued)
    {
        if (wasQueued)
        {
            TryDequeue(item);
        }
        return TryExecute(item);
    }

    protected sealed override IEnumerable<WorkItem> GetItems()
    {
        // Returns one shared empty array, so no pending items are reported.
        return emptyItems;
    }

    private static readonly WorkItem[] emptyItems = new WorkItem[0];
    private Locks.LockHandle lockHandle;

    private void RunOnPool(object state)
    {
        TryExecute((WorkItem)state);
        lockHandle.Exit();
    }

    private void RunOnDedicatedThread(object state)
    {
        TryExecute((WorkItem)state);
        lockHandle.Exit();
    }
}

internal sealed class FlagMap : Dictionary<string, bool>
{
    public void SetFirstFlag(bool value) {
        // The indexer overwrites any earlier value stored under this key.
        this[StringTable3.Get(561205831)] = value;
    }
    public void SetSecondFlag(bool value) {
        this[StringTable3.Get(561205845)] = value;
    }
}
