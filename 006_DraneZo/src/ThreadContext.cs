/*
 * Keeps one context object per thread. The main thread's context is built in the static
 * constructor with its own EventScheduler. Other threads' contexts are held by weak reference in a
 * shared table keyed by managed thread id, and a mutex guards that table. Missing or collected
 * entries are recreated without a scheduler, and every hundredth creation sweeps dead entries from
 * the table. State and OwnerThread can also be read and written by numeric member id.
 */
using System;
using System.Threading;

internal sealed class ThreadContext : DynamicMemberBase
{
    public static Thread MainThread;

    public static ThreadContext MainContext;

    public static IntKeyTable<object> ContextCache;

    public static Mutex CacheMutex;

    public static int ContextCount;

    public Thread OwnerThread;

    public EventScheduler State;

    static ThreadContext()
    {
        ContextCache = new IntKeyTable<object>();
        CacheMutex = new Mutex();
        ContextCount = 0;
        MainThread = Thread.CurrentThread;
        // The main context is bound to whichever thread first touches this class.
        MainContext = new ThreadContext(Thread.CurrentThread);
        MainContext.State = new EventScheduler();
    }

    public ThreadContext(Thread thread)
    {
        SetOwnerThread(this, thread);
    }

    protected static void SetOwnerThread(ThreadContext context, Thread thread)
    {
        context.OwnerThread = thread;
    }

    public static ThreadContext GetContextForThread(Thread thread)
    {
        if (thread == MainThread)
        {
            return MainContext;
        }
        // After the main-thread check, both the lookup and any new context use the calling thread,
        // not the thread argument.
        Thread currentThread = Thread.CurrentThread;
        int threadId = currentThread.ManagedThreadId;
        CacheMutex.WaitOne();
        WeakReference reference = (WeakReference)((IntKeyTable<object>)IntKeyTable<object>.ResolveValue<object>((ICollectionAdapter)(object)ContextCache)).Find(threadId).Value;
        // The mutex is released before CreateContext is called, because that method takes it again
        // itself.
        CacheMutex.ReleaseMutex();
        if (reference == null || !reference.IsAlive)
        {
            // Contexts created here have a null State.
            return CreateContext(currentThread, false);
        }
        return (ThreadContext)reference.Target;
    }

    public static ThreadContext CreateContext(Thread thread, bool withState)
    {
        CacheMutex.WaitOne();
        ContextCount++;
        ThreadContext context = new ThreadContext(thread);
        if (withState)
        {
            context.State = new EventScheduler();
        }
        WeakReference reference = new WeakReference(context);
        // On the 100th, 200th and later creations, entries whose targets have been collected are
        // removed before the new entry is inserted.
        if (ContextCount % 100 == 0)
        {
            IntKeyTable<object> cache = (IntKeyTable<object>)IntKeyTable<object>.ResolveValue<object>((ICollectionAdapter)(object)ContextCache);
            IValueConverter<int, object> converter = cache;
            object entries = ((IMapProvider)cache).GetEntries();
            // Walks the table entries through dynamic member calls and checks each weak
            // reference's liveness.
            while (StringOps.ToBoolean(StringOps.InvokeMember(entries, StringDecoder2.GetString(1579423369), 407283053, (object[])null)))
            {
                int key = StringOps.ToInt32(StringOps.InvokeMember(entries, StringDecoder2.GetString(1580664529), 1224901875, (object[])null));
                WeakReference entry = (WeakReference)converter.Find(key).Value;
                if (!entry.IsAlive)
                {
                    ((IntKeyTable<object>)IntKeyTable<object>.ResolveValue<object>((ICollectionAdapter)(object)ContextCache)).Remove(key);
                }
            }
        }
        ((IntKeyTable<object>)IntKeyTable<object>.ResolveValue<object>((ICollectionAdapter)(object)ContextCache)).Insert(thread.ManagedThreadId, reference);
        // The mutex is held from the count increment through the sweep and the insert of the new
        // weak reference under the thread's id.
        CacheMutex.ReleaseMutex();
        return context;
    }

    public override object SetFlags(string name, int memberId, object value, bool strict)
    {
        // These two member ids map to State and OwnerThread; every other id goes to the base
        // class. A value of the wrong type makes the cast throw.
        switch (memberId)
        {
        case 376065817:
            State = (EventScheduler)value;
            return value;
        case 572311959:
            OwnerThread = (Thread)value;
            return value;
        default:
            return base.SetFlags(name, memberId, value, strict);
        }
    }

    public override object GetFlags(string name, int memberId, bool strict, bool inherited, bool throwOnMissing)
    {
        switch (memberId)
        {
        case 376065817:
            return State;
        case 572311959:
            return OwnerThread;
        default:
            return base.GetFlags(name, memberId, strict, inherited, throwOnMissing);
        }
    }

    public override void SetHandler(DynamicArray<string> memberNames)
    {
        // Adds this class's two member names before the base class adds its own.
        memberNames.Add(StringDecoder2.GetString(1579370033));
        memberNames.Add(StringDecoder2.GetString(1580880620));
        base.SetHandler(memberNames);
    }
}
