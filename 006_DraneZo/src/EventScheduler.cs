/*
 * Runs repeating timers and queued callbacks on the thread that calls Run. Schedule links a timer
 * node into a list ordered by due time and releases the signal, while Cancel marks a node and
 * unlinks it; both hold sync while changing the list. Run loops: under sync it collects due nodes
 * and re-arms them by their period, then calls them without the lock. It drains pendingCallbacks
 * the same way and sleeps on the signal until the next due time. The get, set and invoke overrides
 * expose the fields and the three methods to a dynamic member layer by numeric id.
 */
using System;

internal sealed class EventScheduler : DynamicMemberBase
{
    /// <summary>
    /// This flag is static and never reset, so only the first scheduler constructed in the process
    /// gets isPrimary true.
    /// </summary>
    public static bool primaryCreated;

    public SharedLock sync;

    public DynamicArray<object> pendingCallbacks;

    public int pendingCount;

    public TimedSignal signal;

    public int keepAliveCount;

    /// <summary>
    /// This is the first node of the timer list; the list runs forward through Parent, and Next
    /// points back toward Head.
    /// </summary>
    public TreeNode10 Head;

    public bool isPrimary;

    public EventScheduler()
    {
        InitializeFields(this);
    }

    protected static void InitializeFields(EventScheduler scheduler)
    {
        scheduler.keepAliveCount = 0;
        scheduler.signal = new TimedSignal();
        scheduler.pendingCount = 0;
        scheduler.pendingCallbacks = new DynamicArray<object>();
        scheduler.sync = new SharedLock();
        scheduler.isPrimary = !primaryCreated;
        primaryCreated = true;
    }

    public TreeNode10 Schedule(ArgumentDispatcher callback, int intervalMilliseconds)
    {
        sync.Acquire();
        // Milliseconds become seconds to match the Unix-time clock, so 250 gives 0.25. The first
        // due time is one interval from now, and the interval is kept in Maximum as the period.
        double interval = 0.001 * (double)intervalMilliseconds;
        TreeNode10 node = new TreeNode10(callback, PlatformHelper.GetUnixTimeSeconds() + interval, interval);
        TreeNode10 head = Head;
        if (head == null)
        {
            Head = node;
        }
        else
        {
            TreeNode10 current = head;
            TreeNode10 previous = null;
            while (current != null)
            {
                // The strict comparison keeps nodes ascending by due time and places a new node
                // after any equal ones; inserting due 7 into 5, 8 puts it between them.
                if (node.Minimum < current.Minimum)
                {
                    node.Parent = current;
                    current.Next = node;
                    if (previous == null)
                    {
                        Head = node;
                    }
                    else
                    {
                        node.Next = previous;
                        previous.Parent = node;
                        current.Next = node;
                    }
                    break;
                }
                previous = current;
                current = current.Parent;
            }
            // If the walk ran off the end, the node is due no earlier than every existing one and
            // is appended after the last.
            if (current == null)
            {
                previous.Parent = node;
                node.Next = previous;
            }
        }
        // Releasing the signal wakes a waiting Run so it recomputes its sleep with the new node
        // counted.
        signal.Release();
        sync.Release();
        return node;
    }

    public void Cancel(TreeNode10 entry)
    {
        sync.Acquire();
        TreeNode10 node = entry;
        // IsEnabled acts as the cancelled mark: Run calls a node's callback only while it is
        // false. This also covers a node Run has already copied out but not yet called.
        node.IsEnabled = true;
        if (Head == node)
        {
            Head = node.Parent;
        }
        node.Parent?.Next = node.Next;
        node.Next?.Parent = node.Parent;
        node.Parent = (node.Next = null);
        sync.Release();
    }

    public void Run()
    {
        DynamicArray<object> dueNodes = new DynamicArray<object>(new object[0]);
        DynamicArray<object> callbacks = new DynamicArray<object>(new object[0]);
        while (true)
        {
            double now = PlatformHelper.GetUnixTimeSeconds();
            int count = 0;
            // nextTime uses -1 for no timer pending and -2 for work done this pass, which means
            // loop again without sleeping.
            double nextTime = -1.0;
            sync.Acquire();
            // The signal is polled with a zero timeout until it returns false, so wake-ups raised
            // before this scan don't end the coming sleep early.
            while (signal.WaitTurn(new OptionalValue<double>(0.0, true)))
            {
            }
            // Every node is checked, not just the head, because re-arming below can leave the list
            // out of due-time order.
            for (TreeNode10 node = Head; node != null; node = node.Parent)
            {
                if (node.Minimum <= now)
                {
                    dueNodes[count++] = node;
                    // Re-arming adds the period to the old due time rather than to now: due 10.0
                    // with period 0.5 becomes 10.5 even if the scan ran at 10.2.
                    node.Minimum += node.Maximum;
                    nextTime = -2.0;
                }
                else if (nextTime == -1.0 || node.Minimum < nextTime)
                {
                    nextTime = node.Minimum;
                }
            }
            sync.Release();
            int index = 0;
            int limit = count;
            // Timer callbacks run after sync is released, so the lock isn't held while they
            // execute; each slot is cleared afterwards.
            while (index < limit)
            {
                int slot = index++;
                if (!((TreeNode10)dueNodes[slot]).IsEnabled)
                {
                    ((TreeNode10)dueNodes[slot]).Owner.CallNone();
                }
                dueNodes[slot] = null;
            }
            count = 0;
            sync.Acquire();
            int i = 0;
            DynamicArray<object> pending = pendingCallbacks;
            // Queued callbacks are taken from the front until the first null, each slot is nulled
            // as it is copied, and pendingCount is reset.
            while (i < pending.Count)
            {
                ArgumentDispatcher callback = (ArgumentDispatcher)pending[i];
                int slot = i++;
                if (callback == null)
                {
                    break;
                }
                callbacks[count++] = callback;
                pendingCallbacks[slot] = null;
            }
            pendingCount = 0;
            bool keepAlive = keepAliveCount > 0;
            sync.Release();
            int j = 0;
            int callbackCount = count;
            while (j < callbackCount)
            {
                int slot = j++;
                ((ArgumentDispatcher)callbacks[slot]).CallNone();
                callbacks[slot] = null;
            }
            // Only the primary scheduler consults DelayScheduler; pending work there makes count
            // positive, which forces another pass without sleeping.
            if (isPrimary)
            {
                double delay = DelayScheduler.NextDelay();
                if (DelayScheduler.HasPending())
                {
                    count++;
                    if (nextTime > delay)
                    {
                        nextTime = delay;
                    }
                }
            }
            // Running any queued callback, or a timer firing (which already set -2), leads to an
            // immediate next pass.
            if (count > 0)
            {
                nextTime = -2.0;
            }
            if (nextTime != -2.0)
            {
                // With no timer left, Run returns unless keepAliveCount is positive, in which case
                // it waits on the signal with no timeout value.
                if (nextTime == -1.0)
                {
                    if (!keepAlive)
                    {
                        break;
                    }
                    signal.WaitTurn(default(OptionalValue<double>));
                }
                else
                {
                    // Otherwise it sleeps until the earliest due time, never for a negative span:
                    // due 12.3 at 12.0 waits 0.3 seconds.
                    double wait = nextTime - PlatformHelper.GetUnixTimeSeconds();
                    signal.WaitTurn(new OptionalValue<double>(Math.Max(0.0, wait), true));
                }
            }
        }
    }

    /// <summary>
    /// These are numeric writes for keepAliveCount and pendingCount, under the same ids used in
    /// SetValue and the getters. The cast truncates, so 2.9 stores 2.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
        case 465747725:
            keepAliveCount = (int)value;
            return value;
        case 2036759185:
            pendingCount = (int)value;
            return value;
        default:
            return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }

    public override object SetValue(string name, int id, object value, bool flag)
    {
        switch (id)
        {
        case 914669677:
            isPrimary = StringOps.ToBool(value);
            return value;
        case 893862549:
            Head = (TreeNode10)value;
            return value;
        case 465747725:
            keepAliveCount = StringOps.ToInt(value);
            return value;
        case 1352270080:
            signal = (TimedSignal)value;
            return value;
        case 2036759185:
            pendingCount = StringOps.ToInt(value);
            return value;
        case 22835468:
            pendingCallbacks = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
            return value;
        case 274435967:
            sync = (SharedLock)value;
            return value;
        default:
            return base.SetValue(name, id, value, flag);
        }
    }

    /// <summary>
    /// Ids 108828507, 1203218020 and 942927226 return bindings that Invoke maps to Schedule, Run
    /// and Cancel; the others listed return field values.
    /// </summary>
    public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
    {
        if (id <= 893862549)
        {
            if (id <= 108828507)
            {
                if (id == 22835468)
                {
                    return pendingCallbacks;
                }
                if (id == 108828507)
                {
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1580681131), 108828507);
                }
            }
            else
            {
                switch (id)
                {
                case 893862549:
                    return Head;
                case 465747725:
                    return keepAliveCount;
                case 274435967:
                    return sync;
                }
            }
        }
        else
        {
            switch (id)
            {
            case 1203218020:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580225928), 1203218020);
            case 942927226:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580435381), 942927226);
            case 914669677:
                return isPrimary;
            case 1352270080:
                return signal;
            case 2036759185:
                return pendingCount;
            }
        }
        return base.GetFlags(name, id, flag1, flag2, flag3);
    }

    public override double GetNumberWithFlags(string name, int id, bool flag1, bool flag2)
    {
        switch (id)
        {
        case 465747725:
            return keepAliveCount;
        case 2036759185:
            return pendingCount;
        default:
            return base.GetNumberWithFlags(name, id, flag1, flag2);
        }
    }

    public override object Invoke(string name, int id, object[] arguments)
    {
        switch (id)
        {
        case 1203218020:
            Run();
            break;
        case 942927226:
            Cancel((TreeNode10)arguments[0]);
            break;
        case 108828507:
            return Schedule((ArgumentDispatcher)arguments[0], StringOps.ToInt(arguments[1]));
        default:
            return base.Invoke(name, id, arguments);
        }
        return null;
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1579372716));
        names.Add(StringDecoder2.GetString(1579372759));
        names.Add(StringDecoder2.GetString(1579369013));
        names.Add(StringDecoder2.GetString(1579329243));
        names.Add(StringDecoder2.GetString(1579332392));
        names.Add(StringDecoder2.GetString(1579384578));
        names.Add(StringDecoder2.GetString(1579369879));
        base.SetHandler(names);
    }
}
