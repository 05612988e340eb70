/*
 * Runs delegates one at a time on a dedicated background thread with an 8 MB stack, for work that
 * may recurse deeper than a normal stack allows. TryCreate starts a dispatcher only when a
 * property tree nests deeper than 100 levels and otherwise returns null, so callers must handle a
 * null dispatcher. Invoke3 queues a delegate and blocks until the worker has run it, then rethrows
 * its exception or returns its result; a call made from the worker thread itself runs inline,
 * which avoids deadlocking on its own queue. Dispose sets the stop flag, wakes the worker and
 * joins it, and the worker runs every item still queued before it exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
sealed class WorkerDispatcher : IDisposable
{
    readonly object sync;
    readonly Queue<WorkItem> queue;
    readonly Thread worker;
    bool stopping;
    public WorkerDispatcher()
    {
        sync = new object();
        queue = new Queue<WorkItem>();
        // Background thread with a large stack size
        worker = new Thread(ProcessQueue, 8388608);
    // A background thread does not keep the process alive if Dispose is never called.
    worker.IsBackground = true;
        worker.Start();
    }
    public static WorkerDispatcher TryCreate(IPropertySet a)
    {
        if (HasDeepNesting(a))
        {
            // Start the rendering task queue if there is a potential for a deep recursion
            return (new WorkerDispatcher());
        }
        else
        {
            // The queue will not be used
            return (null);
        }
    }
    public T Invoke3<T>(Func<T> a)
    {
        if (Thread.CurrentThread == worker)
        {
            // We are already inside the task queue, so just execute the task
            return a();
        }

        // The result is boxed to object for the shared work item and unboxed back to T below.
        WorkItem item = new WorkItem(() => a());
        Enqueue(item);
        item.GetCompletion().WaitOne();
        // Each item's event is waited on once, so it is disposed as soon as the wait returns.
        item.GetCompletion().Dispose();
        if (item.GetError() != null)
        {
            // The captured exception is rethrown on the calling thread with throw, which resets
            // its stack trace to this point.
            throw item.GetError();
        }

        return (T)item.GetResult();
    }
    public void Dispose()
    {
        lock (sync)
        {
            stopping = true;
            Monitor.PulseAll(sync);
        }

        // A thread cannot join itself, so skip the join when called from the worker thread
        if (Thread.CurrentThread != worker)
        {
            worker.Join();
        }
    }
    /// <summary>
    /// An iterative depth-first walk with an explicit stack, so the check itself cannot overflow
    /// the stack; the root counts as depth 1, and a chain of 101 nested sets returns true. A cyclic
    /// graph also ends here, because depth keeps rising along the cycle.
    /// </summary>
    static bool HasDeepNesting(IPropertySet a)
    {
        if (a == null)
        {
            return (false);
        }

        Stack<Tuple<IPropertySet, int>> pending = new Stack<Tuple<IPropertySet, int>>();
        pending.Push(Tuple.Create(a, 1));
        while (pending.Count > 0)
        {
            Tuple<IPropertySet, int> entry = pending.Pop();
            if (entry.Item2 > 100)
            {
                // The obtained depth value is larger than expected
                return (true);
            }

            IEnumerable<IPropertySet> children = entry.Item1.Children();
            if (children != null)
            {
                foreach (IPropertySet child in children)
                {
                    // Null children are skipped, and a null Children result counts as a leaf.
                    if (child != null)
                    {
                        pending.Push(Tuple.Create(child, entry.Item2 + 1));
                    }
                }
            }
        }

        return (false);
    }
    void Enqueue(WorkItem a)
    {
        lock (sync)
        {
            queue.Enqueue(a);
            // One pulse is enough, since only the single worker thread waits on this lock.
            Monitor.Pulse(sync);
        }
    }
    void ProcessQueue()
    {
      while (true)
      {
         WorkItem item;
         lock (sync)
         {
            // The loop re-checks after every wake so that a pulse with nothing queued sends the
            // worker back to waiting.
            while (!stopping && queue.Count == 0)
            {
               Monitor.Wait(sync);
            }

            // Exits only once stopping is set and the queue is empty, so items queued before
            // Dispose still run.
            if (stopping && queue.Count == 0)
            {
               break;
            }

            item = queue.Dequeue();
         }

         // The work runs outside the lock, so other threads can enqueue while it executes.
         try
         {
            item.SetResult(item.GetWork().Invoke());
         }
         catch(Exception ex)
         {
            item.SetError(ex);
         }
         finally
         {
            // Set in finally so the waiting caller is released whether the work returned or threw.
            item.GetCompletion().Set();
         }
      }
    }
    /// <summary>
    /// A one-shot carrier between caller and worker: the worker writes result or error before
    /// signalling the event, and the caller reads them only after the wait.
    /// </summary>
    sealed class WorkItem
    {
        readonly ManualResetEvent completion;
        Func<object> work;
        object result;
        Exception error;
        public WorkItem(Func<object> a)
        {
            this.SetWork(a);
            this.completion = new ManualResetEvent(false);
        }
        public Func<object> GetWork()
        {
            return (this.work);
        }
        void SetWork(Func<object> a)
        {
            this.work = a;
        }
        public ManualResetEvent GetCompletion()
        {
            return (this.completion);
        }
        public object GetResult()
        {
            return (this.result);
        }
        public void SetResult(object a)
        {
            this.result = a;
        }
        public Exception GetError()
        {
            return (this.error);
        }
        public void SetError(Exception a)
        {
            this.error = a;
        }
    }
}
