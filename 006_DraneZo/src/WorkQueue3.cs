/*
 * Runs queued script callbacks and script sources for a document session in the background. Post
 * and PostAndWait build a RequestEntry for Schedule. Schedule assigns an id, records the entry and
 * a CompletionSignal, enqueues RunEntry as a pending task on the session's WorkQueue2, and starts
 * WaitAndFinish through the JobFactory. WaitAndFinish waits out the priority delay and earlier
 * jobs whose priority is not higher, then attaches the pending task and retires its signal.
 * Whether a run still happens is decided by the requests dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Queues script callbacks and script sources of a document session and runs them after their delay.
/// </summary>
internal sealed class WorkQueue3 : IDisposable
{
    /// <summary>
    /// Holds the last id handed out. It starts at zero, so the first job gets 1.
    /// </summary>
    private int lastId;
    private DocumentSession2 session;
    /// <summary>
    /// Holds entries by id. RunEntry runs an entry only while its id is still here, so removing the
    /// id cancels later runs.
    /// </summary>
    private Dictionary<int, RequestEntry> requests = new Dictionary<int, RequestEntry>();
    private readonly ScopeGuard disposeGuard = Disposables.CreateContext();
    /// <summary>
    /// Completion signals in scheduling order. WaitAndFinish relies on this order to find the jobs
    /// registered before its own.
    /// </summary>
    private List<CompletionSignal> signals = new List<CompletionSignal>();

    public WorkQueue3(DocumentSession2 session)
    {
        this.session = session;
    }

    /// <summary>
    /// Schedules a single run of the payload.
    /// </summary>
    public int Post(object payload, int priority, object[] arguments)
    {
        string name = payload as string;
        RequestEntry entry = name != null
            ? new RequestEntry(name, priority)
            : new RequestEntry(payload, arguments, priority);
        return Schedule(entry, false, -1);
    }

    /// <summary>
    /// Schedules a repeated run of the payload.
    /// </summary>
    public int PostAndWait(object payload, int priority, object[] arguments)
    {
        string name = payload as string;
        RequestEntry entry = name != null
            ? new RequestEntry(name, priority)
            : new RequestEntry(payload, arguments, priority);
        return Schedule(entry, true, -1);
    }

    /// <summary>
    /// The unlocked check skips the lock for unknown ids, and the check is repeated under the lock
    /// before removing. A run already in progress is not stopped.
    /// </summary>
    public void RemoveById(int id)
    {
        if (requests.ContainsKey(id))
        {
            lock (requests)
            {
                if (requests.ContainsKey(id))
                {
                    requests.Remove(id);
                }
            }
        }
    }

    public void ForgetById(int id)
    {
        if (requests.ContainsKey(id))
        {
            lock (requests)
            {
                if (requests.ContainsKey(id))
                {
                    requests.Remove(id);
                }
            }
        }
    }

    /// <summary>
    /// Cancels every pending run but leaves the completion signals, so waiting jobs still finish.
    /// </summary>
    public void Clear()
    {
        requests.Clear();
    }

    /// <summary>
    /// An id of -1 means a new job: a fresh id is drawn and the entry is stored in requests. A
    /// repeat passes its existing id and is not added again, so a removed repeat stays cancelled.
    /// </summary>
    private int Schedule(RequestEntry entry, bool isSynchronous, int id)
    {
        JobContext context = new JobContext();
        context.owner = this;
        context.entry = entry;
        context.isSynchronous = isSynchronous;
        context.document = session.ActiveDocument;
        context.scriptHost = session.GetHistoryManager();
        context.dispatcher = session.GetClipboardState();
        _ = session.Window;
        context.id = id != -1 ? id : NextId();
        context.completion = new CompletionSignal(context.id, context.entry.GetPriority());

        lock (signals)
        {
            signals.Add(context.completion);
        }

        if (id == -1)
        {
            lock (requests)
            {
                requests.Add(context.id, context.entry);
            }
        }

        context.priority = context.entry.GetPriority();
        // Nesting depth is read from the current task's state, which this method set when it
        // scheduled that task. It stays 0 when there is no current task or the state is missing.
        int depth = 0;
        if (context.scriptHost.GetCurrentTask() != null
            && context.scriptHost.GetCurrentTask().HasState(StringDecoder2.GetString(1580263004))
            && context.scriptHost.GetCurrentTask().HasState(StringDecoder2.GetString(1580263013)))
        {
            depth = (int)context.scriptHost.GetCurrentTask().GetState(StringDecoder2.GetString(1580263013));
        }

        // Priority is the value later passed to dispatcher.Delay and Wait, and negative values are
        // raised to 0.
        if (context.priority < 0)
        {
            context.priority = 0;
        }

        // When the current task carries depth 6, a priority of 0 becomes 4, while depth 5 leaves
        // it at 0.
        if (depth > 5 && context.priority < 4)
        {
            context.priority = 4;
        }

        // The two state values mark the task as scheduled here and store depth plus one, which
        // jobs scheduled while that task is current read back.
        context.pendingTask = context.scriptHost.Enqueue(new Action(context.RunEntry), LookupKey3.SixthKey, context.document);
        context.pendingTask.SetState(StringDecoder2.GetString(1580263004), true);
        depth++;
        context.pendingTask.SetState(StringDecoder2.GetString(1580263013), depth);
        // The pending task is handed to AttachTask only by WaitAndFinish, after the delay and
        // after the earlier jobs' signals.
        context.onDone = new Action(context.ReleaseTask);
        context.dispatcher.CreateAndStart(new Action(context.WaitAndFinish));
        return context.id;
    }

    private int NextId()
    {
        int next = lastId + 1;
        lastId = next;
        return next;
    }

    /// <summary>
    /// Returns at once when the guard is in use or already disposed, so nested or repeated calls do
    /// nothing. Disposing each signal sets it first, which releases any WaitAndFinish blocked on
    /// it. Clearing requests makes pending RunEntry calls return early.
    /// </summary>
    public void Dispose()
    {
        if (disposeGuard.IsInUse() || disposeGuard.IsDisposed())
        {
            return;
        }

        using (disposeGuard.Acquire<WorkQueue3>())
        {
            session = null;

            if (signals.Count != 0)
            {
                lock (signals)
                {
                    foreach (CompletionSignal signal in signals)
                    {
                        signal.Dispose();
                    }
                    signals.Clear();
                }
            }

            if (requests.Count != 0)
            {
                lock (requests)
                {
                    requests.Clear();
                }
            }
        }
    }

    private sealed class JobContext
    {
        public WorkQueue3 owner;
        public int id;
        public RequestEntry entry;
        public DomDocument document;
        public bool isSynchronous;
        public WorkQueue2 scriptHost;
        public PendingOperation pendingTask;
        public JobFactory dispatcher;
        public int priority;
        public CompletionSignal completion;
        public Action onDone;

        /// <summary>
        /// Returns without running when the id has left requests. Callback exceptions are reported
        /// to the document as a DomEvent. A source entry creates its ScriptRunner result once and
        /// reuses it on every repeat.
        /// </summary>
        internal void RunEntry()
        {
            if (!owner.requests.ContainsKey(id))
            {
                return;
            }

            int kind = entry.GetKind();
            if (kind == RequestEntry.CallbackKind)
            {
                try
                {
                    owner.session.GetScriptEngine().InvokeCallback(entry.GetPayload(), owner.session.Window, entry.GetArguments());
                }
                catch (Exception exception)
                {
                    document.ReportError(DomEvent.FromException(exception));
                }
            }
            else if (kind == RequestEntry.SourceKind)
            {
                string baseUri = document.BaseURI;
                if (entry.GetContext() == null)
                {
                    entry.SetContext(ScriptRunner.CreateResult(owner.session, entry.GetName(), baseUri));
                }
                ScriptRunner.ExecuteResult(entry.GetContext(), owner.session);
            }

            // A repeating entry schedules itself again with the same id, getting a new signal and
            // a new pending task.
            if (isSynchronous)
            {
                owner.Schedule(entry, true, id);
            }
        }

        internal void ReleaseTask()
        {
            scriptHost.AttachTask(pendingTask);
        }

        /// <summary>
        /// Collects the signals registered before its own whose priority is no higher than its own,
        /// and waits on each. For example, if A with 4 and then B with 0 are queued, B does not
        /// wait for A, but a later C with 4 waits for both.
        /// </summary>
        internal void WaitAndFinish()
        {
            dispatcher.Delay(priority).Wait(priority);

            List<WaitHandle> handles = new List<WaitHandle>();
            lock (owner.signals)
            {
                foreach (CompletionSignal signal in owner.signals)
                {
                    if (signal.Equals(completion))
                    {
                        break;
                    }
                    if (signal.priority <= priority)
                    {
                        handles.Add(signal.signal);
                    }
                }
            }

            if (handles.Count != 0)
            {
                foreach (WaitHandle handle in handles)
                {
                    try
                    {
                        handle.WaitOne();
                    }
                    catch (ObjectDisposedException)
                    {
                        // A closed signal was set before it was closed, so that job is finished.
                    }
                }
            }

            onDone.Invoke();

            // Remove returns false when Dispose has already cleared the list and disposed this
            // signal, so it is not disposed a second time here.
            lock (owner.signals)
            {
                if (owner.signals.Remove(completion))
                {
                    completion.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Stays unset while its job is pending. Dispose sets it before closing, so any waiters are
    /// released.
    /// </summary>
    private sealed class CompletionSignal : IDisposable
    {
        public int id;
        public int priority;
        public EventWaitHandle signal;

        public CompletionSignal(int id, int priority)
        {
            this.id = id;
            this.priority = priority;
            signal = new ManualResetEvent(false);
        }

        public void Dispose()
        {
            signal.Set();
            ((IDisposable)signal).Dispose();
        }
    }

    /// <summary>
    /// Kind 1 carries a callback payload and arguments, and kind 2 carries a source name. The
    /// context field caches a source entry's ScriptRunner result between runs.
    /// </summary>
    private sealed class RequestEntry
    {
        public const int CallbackKind = 1;
        public const int SourceKind = 2;

        private int kind;
        private int priority;
        private object payload;
        private object[] arguments;
        private string name;
        private OperationStatus context;

        public RequestEntry(object payload, object[] arguments, int priority)
        {
            SetKind(CallbackKind);
            SetPayload(payload);
            SetArguments(arguments);
            SetPriority(priority);
        }

        public RequestEntry(string name, int priority)
        {
            SetKind(SourceKind);
            SetName(name);
            SetPriority(priority);
        }

        public int GetKind()
        {
            return kind;
        }

        private void SetKind(int value)
        {
            kind = value;
        }

        public int GetPriority()
        {
            return priority;
        }

        private void SetPriority(int value)
        {
            priority = value;
        }

        public object GetPayload()
        {
            return payload;
        }

        private void SetPayload(object value)
        {
            payload = value;
        }

        public object[] GetArguments()
        {
            return arguments;
        }

        private void SetArguments(object[] value)
        {
            arguments = value;
        }

        public string GetName()
        {
            return name;
        }

        private void SetName(string value)
        {
            name = value;
        }

        public OperationStatus GetContext()
        {
            return context;
        }

        public void SetContext(OperationStatus value)
        {
            context = value;
        }
    }
}
