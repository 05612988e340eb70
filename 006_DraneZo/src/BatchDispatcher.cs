/// <summary>
/// Turns ResizableBox items into laid-out output through an IPathWriter, using per-thread state
/// held in AppContext. Each path renders an item into a LayoutNode2 with ExecuteWithRetry and
/// records its bounds with a BoundsRecorder. It then sends those bounds to the writer's index and
/// lays the node out in a LayoutSession2, whose engine writes the result. ProcessBatch does this
/// for a whole list in one session and ProcessSingle does it for one item at once. QueueRequest
/// lets several threads render while pendingSessions and nextIndex keep the writes in ascending
/// level order. Progress handlers live in a delegate field that is updated without locks.
/// </summary>
internal sealed class BatchDispatcher {
    /// <summary>
    /// Id of the thread whose AppContext options QueueRequest reads; only the options constructor
    /// sets it.
    /// </summary>
    private int mainThreadId;
    private ValueChangedHandler2 progressChanged;
    /// <summary>
    /// Laid-out sessions waiting to be written, keyed by item level; FlushPending removes and
    /// disposes them.
    /// </summary>
    private SyncDictionary<int, LayoutSession2> pendingSessions = new SyncDictionary<int, LayoutSession2>();
    /// <summary>
    /// Next level FlushPending writes. It starts at 1 and only grows, so levels must run 1, 2, 3
    /// without gaps for every session to be written.
    /// </summary>
    private int nextIndex = 1;
    /// <summary>
    /// With the 100 ms interval below, FlushPending waits about one second in total for a missing
    /// level before returning.
    /// </summary>
    private readonly int maxWaitAttempts = 10;
    private readonly int waitIntervalMs = 100;
    private object syncRoot = new object();
    public BatchDispatcher() {
    }
    /// <summary>
    /// Stores the options in the calling thread's context and records that thread as the main one
    /// for QueueRequest.
    /// </summary>
    public BatchDispatcher(ExportOptions2 options) {
        AppContext.GetCurrent().SetOptions(options);
        mainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        RegisterThread(mainThreadId);
    }
    public void RegisterThread(int threadId) {
        AppContext.Register(threadId);
    }
    /// <summary>
    /// A failure retries on the error factory's fallback box for the same index, with one fewer
    /// retry left. This happens only when a factory is set and the failure is an
    /// OutOfMemoryException or ArgumentException; any other failure is rethrown.
    /// </summary>
    internal static LayoutNode2 ExecuteWithRetry(ResizableBox box, int index, ExportOptions2 options, int retriesLeft, bool rasterize) {
        try {
            DocumentRenderer3 renderer = new DocumentRenderer3();
            renderer.SetRasterizing(rasterize);
            renderer.Options = options;
            // Strict mode is on exactly when no error factory exists, which is the case where no
            // fallback can be made.
            renderer.StrictMode = options.GetErrorFactory() == null;
            return renderer.EndLayer(box);
        } catch (System.Exception ex) {
            // Starting from 5, fallbacks run with 4, 3, 2, 1, 0 and -1 left, so at most six
            // fallbacks follow the first attempt; a failure at -1 is rethrown.
            if (retriesLeft >= 0 && options.GetErrorFactory() != null) {
                if (ex is System.OutOfMemoryException || ex is System.ArgumentException) {
                    return ExecuteWithRetry((ResizableBox)(options.GetErrorFactory() as IErrorFactory).CreateFallback(index, ex), index, options, retriesLeft - 1, rasterize);
                }
            }
            throw;
        }
    }
    /// <summary>
    /// Renders every item first, then indexes the bounds, then lays out and writes, so the writer's
    /// index is complete before any layout output.
    /// </summary>
    public void ProcessBatch(System.Collections.Generic.IList<ResizableBox> items, IPathWriter writer, ExportOptions2 options) {
        System.Collections.Generic.IDictionary<int, LayoutNode2> nodes = new System.Collections.Generic.Dictionary<int, LayoutNode2>();
        try {
            AppContext.GetCurrent().SetOptions(options);
            LayoutSession2 session = new LayoutSession2(options);
            try {
                int index = 0;
                BoundsRecorder recorder = new BoundsRecorder();
                foreach (ResizableBox item in items) {
                    // Indexes are 1-based and match the current value passed to ReportProgress.
                    index++;
                    LayoutNode2 node = ExecuteWithRetry(item, index, options, 5, false);
                    nodes.Add(index, node);
                    item.Accept((ElementVisitor)recorder);
                }
                session.GetContext().SetPageCount(items.Count);
                // A page index supplied in options replaces the one recorded from the items; the
                // nested index always comes from the recorder.
                if (options.GetPageIndex() != null) {
                    writer.Index(options.GetPageIndex());
                } else {
                    writer.Index(recorder.GetRectsByPage());
                }
                writer.IndexNested(recorder.GetRectsByPageAndKey());
                index = 0;
                // The second pass looks nodes up by the same 1-based index, so items must keep
                // their order and count between the two passes.
                foreach (ResizableBox item in items) {
                    index++;
                    session.Layout(nodes[index], item.GetSize());
                    ReportProgress(index, items.Count);
                }
                if (session.GetEngine() == null) {
                    throw new System.InvalidOperationException(StringTable5.Lookup(-844711691));
                }
                if (writer != null) {
                    session.GetEngine().WriteAll(writer);
                }
            } finally {
                session.Dispose();
            }
        } finally {
            // Releases this thread's context even when session creation, rendering or writing
            // throws.
            AppContext.GetCurrent().Release();
        }
    }
    public void SubmitRequests(System.Collections.Generic.List<ResizableBox> items, ICanvasWriter canvas) {
        try {
            AppContext.GetCurrent().SetOptions(new ExportOptions2());
            SubmitRequest request = new SubmitRequest(new TextFlowBuilder2(canvas));
            request.Execute(items);
        } finally {
            AppContext.GetCurrent().Release();
        }
    }
    public void ProcessBatch(string html, IPathWriter writer, ExportOptions2 options) {
        // Two text replacements run before the markup is loaded into boxes and handed to the list
        // overload.
        html = html.Replace(StringTable5.Lookup(-844711755), string.Empty);
        html = html.Replace(StringTable5.Lookup(-844711750), StringTable5.Lookup(-844711616));
        ProcessBatch(ImageFrameSource.Load(html, 0, null), writer, options);
    }
    private void ReportProgress(int current, int total) {
        // Copying the field first keeps a concurrent removal from nulling it between the check and
        // the call.
        ValueChangedHandler2 handler = progressChanged;
        if (handler != null) {
            handler(this, new ProgressEventArgs(current, total));
        }
    }
    public void AddProgressHandler(ValueChangedHandler2 handler) {
        ValueChangedHandler2 current = progressChanged;
        ValueChangedHandler2 expected;
        // Compare-and-swap loop: if another thread changed the field after it was read, the
        // combine is redone on the newer value.
        do {
            expected = current;
            ValueChangedHandler2 combined = (ValueChangedHandler2)System.Delegate.Combine(expected, handler);
            current = System.Threading.Interlocked.CompareExchange(ref progressChanged, combined, expected);
        } while (current != expected);
    }
    public void RemoveProgressHandler(ValueChangedHandler2 handler) {
        ValueChangedHandler2 current = progressChanged;
        ValueChangedHandler2 expected;
        // Same retry loop as AddProgressHandler, removing the handler instead of combining it.
        do {
            expected = current;
            ValueChangedHandler2 remaining = (ValueChangedHandler2)System.Delegate.Remove(expected, handler);
            current = System.Threading.Interlocked.CompareExchange(ref progressChanged, remaining, expected);
        } while (current != expected);
    }
    public void ProcessSingle(ResizableBox item, IPathWriter writer) {
        // Uses the calling thread's options and writes immediately, unlike QueueRequest.
        ExportOptions2 options = AppContext.GetCurrent().GetOptions();
        BoundsRecorder recorder = new BoundsRecorder();
        item.Accept((ElementVisitor)recorder);
        LayoutNode2 node = ExecuteWithRetry(item, -1, options, 5, false);
        LayoutSession2 session = new LayoutSession2(options);
        try {
            if (options.GetPageIndex() == null) {
                writer.Index(recorder.GetRectsByPage());
            }
            writer.IndexNested(recorder.GetRectsByPageAndKey());
            session.Layout(node, item.GetSize());
            if (writer != null) {
                session.GetEngine().Write(writer);
            }
        } finally {
            session.Dispose();
        }
        if (options.GetFlushAfterRender()) {
            item.Flush();
        }
    }
    public void QueueRequest(ResizableBox item, IPathWriter writer) {
        // Reads the main thread's options, so every calling thread renders with the options given
        // to the options constructor.
        ExportOptions2 options = AppContext.ForThread(mainThreadId).GetOptions();
        BoundsRecorder recorder = new BoundsRecorder();
        item.Accept((ElementVisitor)recorder);
        LayoutNode2 node = ExecuteWithRetry(item, -1, options, 5, false);
        LayoutSession2 session = new LayoutSession2(options);
        try {
            if (options.GetPageIndex() == null) {
                writer.Index(recorder.GetRectsByPage());
            }
            writer.IndexNested(recorder.GetRectsByPageAndKey());
            session.Layout(node, item.GetSize());
        } catch {
            // The session is disposed here on failure, since it never reaches pendingSessions.
            session.Dispose();
            throw;
        }
        // From here the session belongs to pendingSessions, and FlushPending disposes it after
        // writing.
        pendingSessions[item.GetLevel()] = session;
        if (writer != null) {
            // The lock lets one thread flush at a time. Other threads still add their sessions
            // before waiting, so a flush in progress can pick them up.
            lock (syncRoot) {
                FlushPending(writer);
            }
        }
        if (options.GetFlushAfterRender()) {
            item.Flush();
        }
    }
    /// <summary>
    /// Example: with levels 2 and 3 pending and nextIndex at 1, nothing is written and the thread
    /// sleeps; once level 1 arrives, levels 1, 2 and 3 are written and nextIndex becomes 4. After
    /// ten rounds with sessions still pending, it logs nextIndex and returns, leaving them for a
    /// later call.
    /// </summary>
    private void FlushPending(IPathWriter writer) {
        int attempts = 0;
        while (pendingSessions.GetCount() > 0) {
            if (attempts >= maxWaitAttempts) {
                System.Console.WriteLine(string.Format(StringTable5.Lookup(-844711593), nextIndex));
                return;
            }
            LayoutSession2 session;
            // Drains consecutive levels; a session is disposed even if its write throws.
            while (pendingSessions.TryRemove(nextIndex, out session)) {
                try {
                    session.GetEngine().Write(writer);
                } finally {
                    session.Dispose();
                }
                nextIndex++;
            }
            attempts++;
            System.Threading.Thread.Sleep(waitIntervalMs);
        }
    }
    /// <summary>
    /// Replaces each item in place with the first result of running it, wrapped alone in an
    /// AncestorNode, through a fresh ContentProcessor2. A result that is not a ResizableBox leaves
    /// null in that slot.
    /// </summary>
    public static void TransformItems(System.Collections.Generic.IList<ResizableBox> items) {
        for (int i = 0; i < items.Count; i++) {
            using (ContentProcessor2 processor = new ContentProcessor2()) {
                Element4[] nodes = new Element4[1];
                nodes[0] = items[i];
                items[i] = processor.Process(new AncestorNode(nodes))[0] as ResizableBox;
            }
        }
    }
    public void ReleaseThreadContext() {
        AppContext.GetCurrent().Release();
    }
}
