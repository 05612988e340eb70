/*
 * Caches HTTP responses for a document session and fetches them in parallel ahead of use. FetchAll
 * and FetchAllAsync run a caller's callback with a resolver whose host is this cache. While that
 * callback runs, GetResponse turns each cache miss into a pending entry and returns an empty 404
 * placeholder. The callback's misses come from requests with no handler, the primary method or the
 * credentialed handler. Background threads sharing a WorkQueue then fetch the batch, each holding
 * a per-host slot from HostConnectionLimiter, and passes repeat until nothing new is needed. The
 * entry dictionaries, pendingEntries and credentialedKeys are shared and guarded by syncRoot.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Net;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class ResponseCache : IDisposable
{
    /// <summary>
    /// One cached fetch outcome, either a response snapshot or an error. It stays not fresh while
    /// only scheduled, and Complete or Fail marks it fresh.
    /// </summary>
    private sealed class CacheEntry
    {
        /// <summary>
        /// The request URL with its fragment removed, which is also the URL that FetchEntry
        /// requests.
        /// </summary>
        private string key;
        /// <summary>
        /// Host key from HostConnectionLimiter.BuildHostKey, used to acquire and release the
        /// per-host connection slot.
        /// </summary>
        private string requestId;
        private System.Net.HttpStatusCode statusCode;
        private string resultUrl;
        private System.Net.CookieCollection cookies;
        private System.Net.WebHeaderCollection headers;
        private System.Net.WebHeaderCollection contentHeaders;
        private byte[] body;
        private bool isCredentialed;
        private bool isFresh;
        private System.Exception error;
        public CacheEntry(string key, string requestId, bool isCredentialed)
        {
            this.SetKey(key);
            this.SetRequestId(requestId);
            this.SetCredentialed(isCredentialed);
        }
        public string Key()
        {
            return this.key;
        }
        private void SetKey(string value)
        {
            this.key = value;
        }
        public string RequestId()
        {
            return this.requestId;
        }
        private void SetRequestId(string value)
        {
            this.requestId = value;
        }
        public bool IsCredentialed()
        {
            return this.isCredentialed;
        }
        private void SetCredentialed(bool value)
        {
            this.isCredentialed = value;
        }
        public bool IsFresh()
        {
            return this.isFresh;
        }
        private void SetFresh(bool value)
        {
            this.isFresh = value;
        }
        /// <summary>
        /// Used by RequiresAnotherPass to decide whether a fetched entry could lead to more
        /// requests. A stored error or a status outside 200–299 (for example 304 or 404) yields
        /// false before the content type is examined.
        /// </summary>
        public bool IsSuccessful()
        {
            if (this.error != null)
                return false;
            if ((int)this.statusCode < 200 || (int)this.statusCode >= 300)
                return false;
            var httpHeaders = this.headers as HttpHeaders;
            return httpHeaders != null && httpHeaders.GetContentType().GetKind() == Config2.Tokens.Token01;
        }
        /// <summary>
        /// Copies status, final URL, cookies and headers out of the live response so the entry
        /// outlives the disposed response. Body bytes and content headers are captured only when
        /// content exists.
        /// </summary>
        public void Complete(ResponseWrapper response)
        {
            this.statusCode = response.GetStatusCode();
            this.resultUrl = response.GetResult() != null ? response.GetResult().Href : null;
            this.cookies = response.GetCookies();
            this.headers = response.GetData();
            if (response.GetContent() != null)
            {
                this.body = response.GetContent().GetBytes();
                this.contentHeaders = response.GetContent().GetHeaders();
            }
            this.SetFresh(true);
        }
        /// <summary>
        /// Marks the entry fresh even though it failed, so later lookups reuse the failure instead
        /// of fetching again.
        /// </summary>
        public void Fail(System.Exception exception)
        {
            this.error = exception;
            this.SetFresh(true);
        }
        /// <summary>
        /// Rebuilds a new ResponseWrapper on each call, so callers never share header collections.
        /// When emptyBody is true the shared zero-length array replaces the body but content
        /// headers are still copied. GetResponse passes true for credentialed requests.
        /// </summary>
        public ResponseWrapper CreateResponse(HttpRequestOptions request, bool emptyBody)
        {
            if (this.error != null)
            {
                // Rethrows the stored exception with its original stack trace preserved.
                ExceptionDispatchInfo.Capture(this.error).Throw();
            }
            var created = new ResponseWrapper(this.statusCode);
            created.SetRequest(request);
            created.SetCookies(this.cookies);
            created.SetResult(this.resultUrl != null ? new Url(this.resultUrl) : null);
            var response = created;
            CopyHeaders(this.headers, response.GetData());
            if (this.body != null)
            {
                response.SetContent(new ByteContent(emptyBody ? ResponseCache.EmptyBody : this.body));
                CopyHeaders(this.contentHeaders, response.GetContent().GetHeaders());
            }
            return response;
        }
        private static void CopyHeaders(System.Net.WebHeaderCollection source, System.Net.WebHeaderCollection target)
        {
            foreach (string name in source.Keys)
            {
                target.Add(name, source.Get(name));
            }
        }
    }
    /// <summary>
    /// Hands a batch's entries to worker threads. nextIndex and activeWorkers are only read or
    /// changed under lock(queue).
    /// </summary>
    private sealed class WorkQueue
    {
        private System.Collections.Generic.List<ResponseCache.CacheEntry> entries;
        private int nextIndex;
        private int activeWorkers;
        /// <summary>
        /// RunContinuationsAsynchronously keeps an awaiting FetchAllAsync from resuming inline on
        /// the worker thread that signals while holding the queue lock.
        /// </summary>
        private readonly System.Threading.Tasks.TaskCompletionSource<bool> completion = new System.Threading.Tasks.TaskCompletionSource<bool>(
            System.Threading.Tasks.TaskCreationOptions.RunContinuationsAsynchronously);
        public WorkQueue(System.Collections.Generic.List<ResponseCache.CacheEntry> entries)
        {
            this.SetEntries(entries);
        }
        public System.Collections.Generic.List<ResponseCache.CacheEntry> Entries()
        {
            return this.entries;
        }
        private void SetEntries(System.Collections.Generic.List<ResponseCache.CacheEntry> value)
        {
            this.entries = value;
        }
        public int NextIndex()
        {
            return this.nextIndex;
        }
        public void SetNextIndex(int value)
        {
            this.nextIndex = value;
        }
        public int ActiveWorkers()
        {
            return this.activeWorkers;
        }
        public void SetActiveWorkers(int value)
        {
            this.activeWorkers = value;
        }
        public System.Threading.Tasks.Task Completion()
        {
            return this.completion.Task;
        }
        /// <summary>
        /// Called under lock(queue) by the last worker, which Monitor.PulseAll requires. It wakes a
        /// synchronous waiter and completes the task for an asynchronous one.
        /// </summary>
        public void Signal()
        {
            System.Threading.Monitor.PulseAll(this);
            this.completion.TrySetResult(true);
        }
        public void WaitForWorkers()
        {
            lock (this)
            {
                while (this.ActiveWorkers() > 0)
                {
                    System.Threading.Monitor.Wait(this);
                }
            }
        }
    }
    /// <summary>
    /// Result of one collection pass: the entries it scheduled and whether the callback threw.
    /// </summary>
    private sealed class FetchBatch
    {
        private System.Collections.Generic.List<ResponseCache.CacheEntry> entries;
        private bool hadError;
        public FetchBatch(System.Collections.Generic.List<ResponseCache.CacheEntry> entries, bool hadError)
        {
            this.SetEntries(entries);
            this.SetHadError(hadError);
        }
        public System.Collections.Generic.List<ResponseCache.CacheEntry> Entries()
        {
            return this.entries;
        }
        private void SetEntries(System.Collections.Generic.List<ResponseCache.CacheEntry> value)
        {
            this.entries = value;
        }
        public bool HadError()
        {
            return this.hadError;
        }
        private void SetHadError(bool value)
        {
            this.hadError = value;
        }
    }
    /// <summary>
    /// Upper bound on threads per batch regardless of maxConnections; for example, 8 processors
    /// give 32.
    /// </summary>
    private static readonly int MaxWorkerThreads = System.Environment.ProcessorCount * 4;
    private static readonly byte[] EmptyBody = new byte[0];
    private readonly DocumentSession2 session;
    private readonly int maxConnections;
    private readonly CancellationTokenSource linkedTokenSource;
    private readonly CancellationToken cancellationToken;
    private readonly object syncRoot = new object();

    /// <summary>
    /// Entries fetched without credentials, keyed by fragment-free URL; it also holds scheduled
    /// entries that are not yet fresh.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, ResponseCache.CacheEntry> entries =
        new System.Collections.Generic.Dictionary<string, ResponseCache.CacheEntry>(System.StringComparer.Ordinal);
    private readonly System.Collections.Generic.Dictionary<string, ResponseCache.CacheEntry> credentialedEntries =
        new System.Collections.Generic.Dictionary<string, ResponseCache.CacheEntry>(System.StringComparer.Ordinal);
    private readonly System.Collections.Generic.Dictionary<string, DomDocument> documents =
        new System.Collections.Generic.Dictionary<string, DomDocument>(System.StringComparer.Ordinal);
    /// <summary>
    /// Keys scheduled as credentialed in the current pass, so that an anonymous request for the
    /// same key in that pass is not scheduled too.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, bool> credentialedKeys =
        new System.Collections.Generic.Dictionary<string, bool>(System.StringComparer.Ordinal);

    private System.Collections.Generic.List<ResponseCache.CacheEntry> pendingEntries = new System.Collections.Generic.List<ResponseCache.CacheEntry>();
    /// <summary>
    /// True only while CollectBatch runs the callback. It is volatile because GetResponse on other
    /// threads reads it to choose between scheduling and fetching directly.
    /// </summary>
    private volatile bool collecting;
    private ResponseCache(DocumentSession2 session, int maxConnections, System.Threading.CancellationToken token)
    {
        this.session = session;
        this.maxConnections = maxConnections;
        System.Threading.CancellationToken sessionToken = session.GetCancelToken();
        // Links the tokens only when both can be cancelled. Otherwise it uses whichever one can,
        // preferring the caller's token.
        if (token.CanBeCanceled && sessionToken.CanBeCanceled)
        {
            this.linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token, sessionToken);
            this.cancellationToken = this.linkedTokenSource.Token;
        }
        else
        {
            this.cancellationToken = token.CanBeCanceled ? token : sessionToken;
        }
    }
    public static ResponseCache Create(DocumentSession2 session, ModelHolder holder, System.Threading.CancellationToken token)
    {
        int connections = holder.GetModel().GetMaxConnections();
        // A limit of 0 or 1 means no parallelism, so no cache is created and callers receive null.
        if (connections <= 1)
        {
            return null;
        }
        return new ResponseCache(session, connections, token);
    }
    internal bool IsFetchActive()
    {
        return this.collecting;
    }
    /// <summary>
    /// Each loop iteration is one pass: collect the misses, fetch them all, then decide whether to
    /// rerun the callback so it can consume the now-cached responses. An empty batch ends the loop
    /// at once.
    /// </summary>
    public void FetchAll(System.Action<ResourceResolver3> callback)
    {
        while (true)
        {
            var batch = this.CollectBatch(callback);
            if (batch.Entries().Count == 0)
                return;
            using (new DisposableScope(this.session))
            {
                this.StartWorkers(batch.Entries()).WaitForWorkers();
            }
            // Workers stop quietly on cancellation, so cancellation is surfaced here rather than
            // by them.
            this.cancellationToken.ThrowIfCancellationRequested();
            // A pass that threw, fetched a credentialed entry or fetched a successful response may
            // reveal further resources, so the callback runs again.
            if (!batch.HadError() && !ResponseCache.RequiresAnotherPass(batch.Entries()))
            {
                break;
            }
        }
    }
    public async System.Threading.Tasks.Task FetchAllAsync(System.Action<ResourceResolver3> callback)
    {
        while (true)
        {
            // Collection runs on the thread pool so the callback's synchronous work does not block
            // the caller. Worker completion is awaited through the queue's task rather than
            // WaitForWorkers.
            var batch = await System.Threading.Tasks.Task.Run(() => this.CollectBatch(callback), this.cancellationToken).ConfigureAwait(false);
            if (batch.Entries().Count == 0)
                return;
            using (new DisposableScope(this.session))
            {
                await this.StartWorkers(batch.Entries()).Completion().ConfigureAwait(false);
            }
            this.cancellationToken.ThrowIfCancellationRequested();
            if (!batch.HadError() && !ResponseCache.RequiresAnotherPass(batch.Entries()))
            {
                break;
            }
        }
    }
    public ResponseWrapper GetResponse(HttpRequestOptions request, bool anonymousFallback)
    {
        bool isCredentialed = IsCredentialedRequest(request);
        // A request with a non-primary handler that is not credentialed bypasses the cache
        // entirely and is sent straight to the network.
        if (!isCredentialed && request.GetHandler() != null && !HttpMethod.GetPrimary().Equals(request.GetHandler()))
        {
            return this.session.Network.Send(request);
        }
        string key = GetCacheKey(request.GetSettings());
        ResponseCache.CacheEntry entry;
        lock (this.syncRoot)
        {
            entry = FindEntry(key, isCredentialed);
            // Only during collection is a miss deferred. Excluded-protocol requests, or misses
            // outside collection, fall through to a synchronous fetch below.
            if (entry == null && this.collecting && !HasExcludedProtocol(request.GetSettings()))
            {
                this.Schedule(key, request.GetSettings(), isCredentialed, anonymousFallback);
                // Placeholder so the callback can continue; the real response is served on the
                // next pass once the entry is fresh.
                var placeholder = new ResponseWrapper(System.Net.HttpStatusCode.NotFound);
                placeholder.SetRequest(request);
                placeholder.SetContent(new ByteContent(EmptyBody));
                return placeholder;
            }
        }
        if (entry == null)
        {
            entry = new ResponseCache.CacheEntry(key, HostConnectionLimiter.BuildHostKey(request.GetSettings()), isCredentialed);
            // The fetch runs outside syncRoot so other threads are not blocked during network I/O.
            // A concurrent miss on the same key may therefore fetch too, and the last write wins.
            this.FetchEntry(entry);
            // A cancelled FetchEntry leaves the entry not fresh, so throwing here keeps it from
            // being stored.
            this.cancellationToken.ThrowIfCancellationRequested();
            lock (this.syncRoot)
            {
                (isCredentialed ? this.credentialedEntries : this.entries)[key] = entry;
            }
        }
        return entry.CreateResponse(request, isCredentialed);
    }
    public DomDocument FindResult(Url url)
    {
        if (this.documents.TryGetValue(GetCacheKey(url), out var document))
        {
            return document;
        }
        return null;
    }
    public void StoreResult(Url url, DomDocument document)
    {
        this.documents[GetCacheKey(url)] = document;
    }
    /// <summary>
    /// Writes the plan's stream to Stream.Null under a generated unique fallback name, so the
    /// content is consumed without being kept.
    /// </summary>
    internal static void DiscardBody(StreamContext context)
    {
        var plan = context.GetContext().GetPlan();
        plan.WithFallback(context.GetScope().GenerateUniqueName(plan.GetTarget(), plan.GetPayload()))
            .WriteStream(System.IO.Stream.Null, context.GetChannel());
    }
    /// <summary>
    /// True when the target is any one of five handler or visitor types.
    /// </summary>
    internal static bool IsUncacheableResource(NotifierBase target)
    {
        return target is AsyncStepHandler
            || target is DocumentHandler
            || target is WrappingDecorator
            || target is DocumentAction
            || target is FlushingVisitor;
    }
    /// <summary>
    /// Clears the response and document caches. The token source is disposed only when the
    /// constructor created a linked one.
    /// </summary>
    public void Dispose()
    {
        lock (this.syncRoot)
        {
            this.entries.Clear();
            this.credentialedEntries.Clear();
        }
        this.documents.Clear();
        this.linkedTokenSource?.Dispose();
    }
    private ResponseCache.FetchBatch CollectBatch(System.Action<ResourceResolver3> callback)
    {
        this.cancellationToken.ThrowIfCancellationRequested();
        lock (this.syncRoot)
        {
            // A new list replaces the old one rather than clearing it, because the previous
            // batch's workers may still hold that list.
            this.pendingEntries = new System.Collections.Generic.List<ResponseCache.CacheEntry>();
            this.credentialedKeys.Clear();
        }
        bool hadError = false;
        this.collecting = true;
        try
        {
            var resolver = new ResourceResolver3(this.session);
            resolver.SetHost(this);
            callback(resolver);
        }
        catch (System.Exception)
        {
            this.cancellationToken.ThrowIfCancellationRequested();
            hadError = true;
        }
        finally
        {
            // Cleared in finally so that a throwing callback does not leave later GetResponse
            // calls stuck returning placeholders.
            this.collecting = false;
        }
        lock (this.syncRoot)
        {
            return new ResponseCache.FetchBatch(this.pendingEntries, hadError);
        }
    }
    private ResponseCache.CacheEntry FindEntry(string key, bool isCredentialed)
    {
        // Anonymous entries are checked first even for credentialed requests. Credentialed entries
        // are used only when the request itself is credentialed.
        if (this.entries.TryGetValue(key, out var entry) && entry.IsFresh())
        {
            return entry;
        }
        if (isCredentialed && this.credentialedEntries.TryGetValue(key, out entry) && entry.IsFresh())
        {
            return entry;
        }
        return null;
    }
    /// <summary>
    /// For example, a credentialed miss with anonymousFallback is queued as an anonymous entry.
    /// Without the fallback it is queued as credentialed, and its key is blocked for anonymous
    /// scheduling in this pass.
    /// </summary>
    private void Schedule(string key, Url url, bool isCredentialed, bool anonymousFallback)
    {
        if (isCredentialed)
        {
            if (this.entries.ContainsKey(key))
            {
                return;
            }
            if (anonymousFallback)
            {
                this.AddPending(this.entries, key, url, false);
            }
            else
            {
                this.AddPending(this.credentialedEntries, key, url, true);
                this.credentialedKeys[key] = true;
            }
            return;
        }
        if (!this.credentialedKeys.ContainsKey(key))
        {
            this.AddPending(this.entries, key, url, false);
        }
    }
    private void AddPending(System.Collections.Generic.Dictionary<string, ResponseCache.CacheEntry> target, string key, Url url, bool isCredentialed)
    {
        // Registering the entry in the target dictionary before it is fetched deduplicates
        // repeated misses within a pass.
        if (target.ContainsKey(key))
        {
            return;
        }
        var entry = new ResponseCache.CacheEntry(key, HostConnectionLimiter.BuildHostKey(url), isCredentialed);
        target.Add(key, entry);
        this.pendingEntries.Add(entry);
    }
    private static bool RequiresAnotherPass(System.Collections.Generic.List<ResponseCache.CacheEntry> batchEntries)
    {
        bool result = false;
        foreach (var entry in batchEntries)
        {
            if (entry.IsCredentialed() || entry.IsSuccessful())
            {
                return true;
            }
        }
        return result;
    }
    private ResponseCache.WorkQueue StartWorkers(System.Collections.Generic.List<ResponseCache.CacheEntry> batchEntries)
    {
        var queue = new ResponseCache.WorkQueue(batchEntries);
        // For example, maxConnections 6 with 10 entries on an 8-processor machine gives
        // min(min(6,10),32) = 6 threads.
        int workerCount = System.Math.Min(System.Math.Min(this.maxConnections, batchEntries.Count), ResponseCache.MaxWorkerThreads);
        // The count is set before any thread starts, so an early-finishing worker cannot drop it
        // to zero while others are still starting.
        queue.SetActiveWorkers(workerCount);
        for (int i = 0; i < workerCount; i++)
        {
            new System.Threading.Thread(() => this.RunWorker(queue))
                { IsBackground = true, Name = StringDecoder2.GetString(1580264915) }.Start();
        }
        return queue;
    }
    private void RunWorker(ResponseCache.WorkQueue queue)
    {
        while (true)
        {
            ResponseCache.CacheEntry entry;
            lock (queue)
            {
                // Cancellation stops workers from taking new entries, and the ones not taken stay
                // not fresh.
                if (queue.NextIndex() == queue.Entries().Count || this.cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                entry = queue.Entries()[queue.NextIndex()];
                queue.SetNextIndex(queue.NextIndex() + 1);
            }
            this.FetchEntry(entry);
        }
        lock (queue)
        {
            // Each exiting worker decrements the count, and only the last one signals completion.
            int remaining = queue.ActiveWorkers() - 1;
            queue.SetActiveWorkers(remaining);
            if (remaining == 0)
            {
                queue.Signal();
            }
        }
    }
    private void FetchEntry(ResponseCache.CacheEntry entry)
    {
        try
        {
            // Blocks until a connection slot for this host is free, limited by maxConnections. The
            // inner finally releases the slot whether the send succeeds or throws.
            HostConnectionLimiter.Acquire(entry.RequestId(), this.maxConnections, this.cancellationToken);
            try
            {
                using (var request = new HttpRequestOptions(new Url(entry.Key())))
                {
                    if (entry.IsCredentialed())
                    {
                        request.SetHandler(new HttpMethod(StringDecoder2.GetString(1580393558)));
                    }
                    if (this.cancellationToken.CanBeCanceled)
                    {
                        request.SetCancellation(this.cancellationToken);
                    }
                    using (var response = this.session.Network.Send(request))
                    {
                        // Complete runs under syncRoot because FindEntry reads freshness on other
                        // threads under the same lock.
                        lock (this.syncRoot)
                        {
                            entry.Complete(response);
                        }
                    }
                }
            }
            finally
            {
                HostConnectionLimiter.Release(entry.RequestId());
            }
        }
        catch (System.Exception exception)
        {
            // A cancelled fetch is left not fresh instead of recording the cancellation as the
            // entry's error.
            if (this.cancellationToken.IsCancellationRequested)
            {
                return;
            }
            lock (this.syncRoot)
            {
                entry.Fail(exception);
            }
        }
    }
    /// <summary>
    /// Compares the handler's stored value case-insensitively with one fixed method name, the same
    /// name FetchEntry sets on credentialed requests.
    /// </summary>
    private static bool IsCredentialedRequest(HttpRequestOptions request)
    {
        return request.GetHandler() != null
            && string.Equals(request.GetHandler().GetStoredValue(), StringDecoder2.GetString(1580393558), System.StringComparison.OrdinalIgnoreCase);
    }
    private static bool HasExcludedProtocol(Url url)
    {
        return string.Equals(url.Protocol, StringDecoder2.GetString(1580484351), System.StringComparison.OrdinalIgnoreCase);
    }
    private static string GetCacheKey(Url url)
    {
        string href = url.Href;
        string hash = url.Hash;
        if (!string.IsNullOrEmpty(hash))
        {
            return href.Substring(0, href.Length - hash.Length);
        }
        return href;
    }
}
