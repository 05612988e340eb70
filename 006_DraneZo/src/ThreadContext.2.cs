/*
 * Keeps one context object per thread. The thread that first uses the type becomes MainThread and
 * gets a fixed main context with its own TimerScheduler. Other threads are tracked in a shared
 * table keyed by managed thread id, which holds weak references and is guarded by a Mutex.
 * GetContext returns the main context for the main thread; otherwise it looks up the current
 * thread's entry and creates a context when none is alive. Scheduler and OwnerThread can also be
 * read and written by name hash through the MemberAccessor overrides.
 */
using System;
using System.Threading;

internal sealed class ThreadContext : MemberAccessor
{
    public static Thread MainThread;

    public static ThreadContext MainContext;

    /// <summary>
    /// Values are WeakReference objects, so a context with no other references can be collected;
    /// CreateContext prunes dead entries periodically.
    /// </summary>
    public static IntKeyTable<object> Contexts = new IntKeyTable<object>();

    public static Mutex ContextsLock = new Mutex();

    /// <summary>
    /// Incremented by every CreateContext call, and drives pruning on each 100th call.
    /// </summary>
    public static int CreatedCount;

    public Thread OwnerThread;

    public TimerScheduler Scheduler;


    public ThreadContext(Thread thread)
    {
        SetOwnerThread(this, thread);
    }


    protected static void SetOwnerThread(ThreadContext context, Thread thread)
    {
        context.OwnerThread = thread;
    }


    /// <summary>
    /// Runs on whichever thread first touches the type, and that thread becomes MainThread. Only
    /// the main context receives a scheduler here.
    /// </summary>
    static ThreadContext()
    {
        MainThread = Thread.CurrentThread;
        ThreadContext.MainContext = new ThreadContext(Thread.CurrentThread);
        ThreadContext.MainContext.Scheduler = new TimerScheduler();
    }


    /// <summary>
    /// The thread argument is used only for the main-thread check; the table lookup and any new
    /// context use Thread.CurrentThread.
    /// </summary>
    public static ThreadContext GetContext(Thread thread)
    {
        if (thread == ThreadContext.MainThread)
        {
            return ThreadContext.MainContext;
        }
        Thread currentThread = Thread.CurrentThread;
        int managedThreadId = currentThread.ManagedThreadId;
        ThreadContext.ContextsLock.WaitOne();
        WeakReference weakReference = (WeakReference)((IntKeyTable<object>)IntKeyTable<object>.ToObject<object>((ICollectionAdapter)(object)ThreadContext.Contexts)).__n16e33fe4304808d5555e967d(managedThreadId).ctdp;
        ThreadContext.ContextsLock.ReleaseMutex();
        // A missing or collected entry leads to a new context without a scheduler.
        if (weakReference == null || !weakReference.IsAlive)
        {
            return ThreadContext.CreateContext(currentThread, false);
        }
        return (ThreadContext)weakReference.Target;
    }


    public static ThreadContext CreateContext(Thread thread, bool withScheduler)
    {
        // ContextsLock is held across the counter update, the pruning and the insert, so table
        // changes from different threads do not interleave.
        ThreadContext.ContextsLock.WaitOne();
        ThreadContext.CreatedCount++;
        ThreadContext context = new ThreadContext(thread);
        if (withScheduler)
        {
            context.Scheduler = new TimerScheduler();
        }
        WeakReference value = new WeakReference(context);
        // On every 100th creation, entries whose weak reference is no longer alive are removed
        // before the new entry is stored. For example, CreatedCount 200 prunes and 201 does not.
        if (ThreadContext.CreatedCount % 100 == 0)
        {
            IMapper<int, object> entries = (IntKeyTable<object>)IntKeyTable<object>.ToObject<object>((ICollectionAdapter)(object)ThreadContext.Contexts);
            object enumerator = entries.GetValue();
            while (ValueConverter2.cqac(ValueConverter2.cpzg(enumerator, StringTable5.Lookup(-843739819), 407283053, null)))
            {
                int key = ValueConverter2.cpzl(ValueConverter2.cpzg(enumerator, StringTable5.Lookup(-844716092), 1224901875, null));
                WeakReference weakReference = (WeakReference)entries.__n16e33fe4304808d5555e967d(key).ctdp;
                if (!weakReference.IsAlive)
                {
                    ((IntKeyTable<object>)IntKeyTable<object>.ToObject<object>((ICollectionAdapter)(object)ThreadContext.Contexts)).Remove(key);
                }
            }
        }
        ((IntKeyTable<object>)IntKeyTable<object>.ToObject<object>((ICollectionAdapter)(object)ThreadContext.Contexts)).Put(thread.ManagedThreadId, value);
        ThreadContext.ContextsLock.ReleaseMutex();
        return context;
    }


    /// <summary>
    /// Hash 376065817 sets Scheduler and 572311959 sets OwnerThread, returning the value; any other
    /// hash goes to the base class. The value is cast, so a value of the wrong type throws
    /// InvalidCastException.
    /// </summary>
    public override object __nccbf0bf152ed9c36c4ffae95(string name, int hash, object value, bool flag)
    {
        if (hash == 376065817)
        {
            Scheduler = (TimerScheduler)value;
            return value;
        }
        if (hash == 572311959)
        {
            this.OwnerThread = (Thread)value;
            return value;
        }
        return base.__nccbf0bf152ed9c36c4ffae95(name, hash, value, flag);
    }


    /// <summary>
    /// Uses the same hash-to-field mapping as the setter override above; any other hash defers to
    /// the base class.
    /// </summary>
    public override object GetField(string name, int hash, bool option1, bool option2, bool option3)
    {
        if (hash == 376065817)
        {
            return Scheduler;
        }
        if (hash == 572311959)
        {
            return this.OwnerThread;
        }
        return base.GetField(name, hash, option1, option2, option3);
    }


    /// <summary>
    /// Adds this class's two property names ahead of the names listed by the base class.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843924339));
        names.Add(StringTable5.Lookup(-844379419));
        base.ListProperties(names);
    }
}
