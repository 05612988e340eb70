/*
 * Keeps one document session: the active DOM document, a stack of service scopes, a cancellation
 * token, and the dispatch of DOM mutation records to observers. DispatchEvent starts at the
 * changed node and walks up through its ancestors. It collects each interested observer once and
 * queues a MutationRecord on it. ScheduleDelivery then enqueues a single DeliverPendingRecords
 * pass on the history manager. A flag in flags stays set until that pass begins. The static
 * constructor sets up a handler registry and a Sequencer shared by all sessions, and Dispose19
 * tears down the per-session parts under the scope guard.
 */
using System;

using System.Linq;

using System.IO;

internal sealed partial class DocumentSession2 : EventTarget, IDocumentSession, IServiceProvider, IDisposable
{
    /// <summary>
    /// Pairs a session with a configure callback. Handle adds the session's own registrations
    /// before it runs the callback, so the callback sees the services that are already in place.
    /// </summary>
    private sealed class ProviderCallback
    {
        public DocumentSession2 owner = null!;
        public Action<ServiceCollection> callback = null!;
        
        internal void Handle(ServiceCollection services)
        {
            RegisterSessionServices(services, this.owner);
            this.callback(services);
        }
    }
    
    [System.Serializable()]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Left null until RegisterSessionServices first needs it, then reused by every later call
        /// in every session.
        /// </summary>
        public static System.Func<System.IServiceProvider, INamespaceRegistry>? cachedFactory;
        
        public static readonly DelegateCache Instance = new DelegateCache();
        
        internal void NoOp(ServiceCollection services)
        {
        }
    }
    
    /// <summary>
    /// One shared delegate bound to DelegateCache.NoOp, so an empty configure step never needs a
    /// new delegate.
    /// </summary>
    private static readonly Action<ServiceCollection> noOpConfigure = new Action<ServiceCollection>(DelegateCache.Instance.NoOp);
    
    private static readonly object syncRoot1 = new object();
    
    private static readonly object syncRoot2 = new object();
    
    private static readonly object syncRoot3 = new object();
    
    private static readonly object syncRoot4 = new object();
    
    private IScriptEngine scriptEngine = null!;
    
    private static IGraphicsFactory? graphicsFactory;
    
    private static ServiceRegistry2? serviceRegistry;
    
    private static IValueHolder4? valueHolder;
    
    private IWindowHost2 windowHost = null!;
    
    private ServiceHost serviceHost = null!;
    
    /// <summary>
    /// The top of this stack answers GetService. PushScope pushes a child of the current top, and
    /// the returned disposable pops it again. Dispose19 disposes every entry and then drops the
    /// stack.
    /// </summary>
    private System.Collections.Generic.Stack<IServiceScopeHost> scopes = null!;
    
    private IDomImplementation domImplementation = null!;
    
    private ObserverList observers = null!;
    
    /// <summary>
    /// Holds the FlushLockKey bit. While it is set, a DeliverPendingRecords pass is already queued
    /// and ScheduleDelivery does nothing.
    /// </summary>
    private readonly FlagSet5 flags = null!;
    
    private static readonly object syncRoot5 = new object();
    
    private readonly ScopeGuard scopeGuard;
    
    private ValueContext valueContext = null!;
    
    private readonly NameTable5 nameTable;
    
    private readonly DisposableBase3 statusReporter;
    
    private LogSinkBase logSink = null!;
    
    private SettingsAccessor2 settings = null!;
    
    private ServiceMetrics metrics = null!;
    
    /// <summary>
    /// CancellationScope swaps this token out for a while and puts the old one back. CreateSession
    /// copies the current value into each child session.
    /// </summary>
    private System.Threading.CancellationToken cancelToken;

    /// <summary>
    /// The registry is created only when none exists yet. The second check inside the lock stops a
    /// second registry, and a second DefaultNodeTreeEditor registration, if it was set between the
    /// first check and taking the lock. The Sequencer is replaced each time this runs.
    /// </summary>
    static DocumentSession2()
    {
        if(GetSubscriptionHub() == null)
        {
            lock (ServiceHub.SyncRoot)
            {
                if(GetSubscriptionHub() == null)
                {
                    SetSubscriptionHub(new HandlerRegistry());
                    GetSubscriptionHub().Register(new DefaultNodeTreeEditor());
                }
            }
        }
        
        SetAmbientContext(new Sequencer());
    }

    internal System.Threading.CancellationToken GetCancelToken()
    {
        return this.cancelToken;
    }
    
    /// <summary>
    /// The returned scope puts the earlier token back when disposed. A token with CanBeCanceled
    /// false, such as CancellationToken.None, leaves the current token as it is, yet disposing
    /// still restores the saved value.
    /// </summary>
    public IDisposable ApplyCancellation(System.Threading.CancellationToken cancellationToken)
    {
        return new CancellationScope(this, cancellationToken);
    }
    
    private static Sequencer sequencer = null!;
    
    private SecurityFlags security;
    
    private static IBindingManager subscriptionHub = null!;
    
    /// <summary>
    /// The INamespaceRegistry factory is built once and cached in DelegateCache.cachedFactory. The
    /// session itself is registered next, and the collection is returned so the calls can chain.
    /// </summary>
    private static ServiceCollection RegisterSessionServices(ServiceCollection services, DocumentSession2 session)
    {
        System.Func<System.IServiceProvider, INamespaceRegistry>? factory = DelegateCache.cachedFactory;
        if(factory == null)
        {
            factory = new System.Func<System.IServiceProvider, INamespaceRegistry>(DelegateCache.Instance.CreateNamespaceRegistry);
            DelegateCache.cachedFactory = factory;
        }
        
        services.AddTransient<INamespaceRegistry>(factory);
        return services.AddTransient<DocumentSession2>(session);
    }
    
    internal DocumentSession2 GetParentSession()
    {
        return this.parentSession;
    }
    
    public DocumentSession2 CreateSession()
    {
        return this.CreateSession(this.Security);
    }
    
    /// <summary>
    /// The child shares this session's serviceHost and starts with its current cancel token. It
    /// gets a parent link but no active document.
    /// </summary>
    public DocumentSession2 CreateSession(SecurityFlags securityFlags)
    {
        var session = new DocumentSession2(this.serviceHost, securityFlags);
        session.SetParentSession(this);
        session.cancelToken = this.cancelToken;
        return session;
    }
    
    /// <summary>
    /// Peek throws InvalidOperationException when the stack is empty, so at least one scope must
    /// already exist. Disposing pops whatever is on top, so nested scopes must be disposed in
    /// reverse order. The popped scope is not disposed here.
    /// </summary>
    public IDisposable PushScope()
    {
        var parentScope = scopes.Peek();
        IServiceScopeHost scope = ServiceProviderExtensions.GetSession(parentScope);
        scopes.Push(scope);
        return Disposables.CreateScope(() =>
        {
            this.scopes.Pop();
        });
    }
    
    /// <summary>
    /// Same as the overload above, except that configure is passed on to the new child scope.
    /// Disposal goes through PopScope instead of a lambda.
    /// </summary>
    public IDisposable PushScope(Action<ServiceCollection> configure)
    {
        var parentScope = scopes.Peek();
        IServiceScopeHost scope = ServiceProviderExtensions.GetSession(parentScope, configure);
        scopes.Push(scope);
        return Disposables.CreateScope(PopScope);
    }
    
    public SecurityFlags Security
    {
        get
        {
            return this.security;
        }
        private set
        {
            this.security = value;
        }
    }
    
    private DocumentSession2 parentSession = null!;
    
    internal static Sequencer GetAmbientContext()
    {
        return sequencer;
    }
    
    private static void SetAmbientContext(Sequencer value)
    {
        sequencer = value;
    }

    internal static IBindingManager GetSubscriptionHub()
    {
        return subscriptionHub;
    }

    private static void SetSubscriptionHub(IBindingManager value)
    {
        subscriptionHub = value;
    }
    
    IDocumentSession IDocumentSession.GetParent()
    {
        return this.GetParentSession();
    }
    
    private void SetParentSession(DocumentSession2 value)
    {
        this.parentSession = value;
    }
    
    public DomDocument ActiveDocument
    {
        get
        {
            return this.activeDocument;
        }
        internal set
        {
            this.activeDocument = value;
        }
    }
    
    private DomDocument activeDocument = null!;
    
    public IExpressionEvaluator3 Network
    {
        get
        {
            return this.GetNetworkState();
        }
    }
    
    internal IScopeProvider GetNetworkState()
    {
        return this.networkState;
    }
    
    private void SetNetworkState(IScopeProvider value)
    {
        this.networkState = value;
    }
    
    private IScopeProvider networkState = null!;
    
    internal IResourceFactory GetRenderState()
    {
        return this.renderState;
    }
    
    internal void SetRenderState(IResourceFactory value)
    {
        this.renderState = value;
    }
    
    private IResourceFactory renderState = null!;
    
    internal DisposableBase3 GetStatusReporter()
    {
        return this.statusReporter;
    }
    
    internal ScopeGuard GetActiveScope()
    {
        return this.scopeGuard;
    }
    
    /// <summary>
    /// Throws through ThrowHelper when the response is not successful, and passes the request
    /// settings along. Otherwise it replaces ActiveDocument, blocks until the document has loaded
    /// the response, then raises an event on the session before returning the document.
    /// </summary>
    public DomDocument OpenDocument(ResponseWrapper response)
    {
        if(!response.IsSuccessStatusCode())
        {
            ThrowHelper.ThrowError19(StringDecoder2.GetString(1580462355), new object[] { response.GetRequest().GetSettings() });
        }
        
        // A media type equal to Token08 selects MarkerKey3. Any other media type, including a
        // different casing if Equals is case-sensitive, falls back to MarkerKey1.
        NullableText documentType = Config2.Tokens.Token08.Equals(response.GetData().GetContentType().GetMediaType()) ? Config2.MarkerKeys.MarkerKey3 : Config2.MarkerKeys.MarkerKey1;
        this.ActiveDocument = this.DOMImplementation.CreateDocument(documentType.GetText(), string.Empty, null);
        this.ActiveDocument.Request(response).Wait();
        this.DispatchEvent(DomEvent.Create(StringDecoder2.GetString(1580462387)));
        return this.ActiveDocument;
    }
    
    private WorkQueue3 selectionState = null!;
    
    internal WorkQueue3 GetSelectionState()
    {
        return this.selectionState;
    }
    
    private void SetSelectionState(WorkQueue3 value)
    {
        this.selectionState = value;
    }
    
    private WorkQueue2 historyManager = null!;
    
    internal WorkQueue2 GetHistoryManager()
    {
        return this.historyManager;
    }
    
    private void SetHistoryManager(WorkQueue2 value)
    {
        this.historyManager = value;
    }
    
    private JobFactory clipboardState = null!;
    
    internal JobFactory GetClipboardState()
    {
        return this.clipboardState;
    }
    
    private void SetClipboardState(JobFactory value)
    {
        this.clipboardState = value;
    }
    
    private ItemQueue<IFileInfo> uploadQueue = null!;
    
    internal ItemQueue<IFileInfo> GetUploadQueue()
    {
        return this.uploadQueue;
    }
    
    private void SetUploadQueue(ItemQueue<IFileInfo> value)
    {
        this.uploadQueue = value;
    }
    
    internal NameTable5 GetConfiguration()
    {
        return this.nameTable;
    }
    
    /// <summary>
    /// Returns early when the guard is in use or already disposed, so a re-entrant or repeated
    /// dispose does nothing. That early return also skips base.Dispose19. Each field is nulled
    /// after release, so the null checks also protect later passes.
    /// </summary>
    protected override void Dispose19(bool disposing)
    {
        if(disposing)
        {
            if(this.scopeGuard.IsInUse() || this.scopeGuard.IsDisposed())
            {
                return;
            }
            
            using (this.scopeGuard.Acquire<DomDocument>())
            {
                if(this.ActiveDocument != null)
                {
                    this.ActiveDocument.Dispose();
                    this.ActiveDocument = null!;
                }
                
                if(this.windowHost != null)
                {
                    this.windowHost.Dispose();
                    this.windowHost = null!;
                }
                
                if(this.observers != null)
                {
                    this.observers.Reset();
                    this.observers = null!;
                }
                
                if(this.GetSelectionState() != null)
                {
                    this.GetSelectionState().Dispose();
                    this.SetSelectionState(null!);
                }
                
                // Only the reference is dropped: CreateSession hands the same serviceHost to child
                // sessions, so disposing it here would affect them.
                this.serviceHost = null!;
                
                // A Stack enumerates from the top down, so the innermost scopes are disposed
                // first.
                if(this.scopes != null)
                {
                    foreach (var scope in this.scopes)
                    {
                        scope.Dispose();
                    }
                    
                    this.scopes = null!;
                }
                
                if(this.GetNetworkState() != null)
                {
                    this.GetNetworkState().Dispose();
                    this.SetNetworkState(null!);
                }
                
                if(this.GetHistoryManager() != null)
                {
                    this.GetHistoryManager().Dispose();
                    this.SetHistoryManager(null!);
                }
            }
        }
        base.Dispose19(disposing);
    }
    
    private void PopScope()
    {
        this.scopes.Pop();
    }
    
    /// <summary>
    /// The flag is cleared before delivery starts, so mutations made by an observer during this
    /// pass schedule a fresh pass. The copy into a List lets observers be added while it iterates.
    /// An exception from one observer is raised on ActiveDocument as a ParseError2, and the
    /// remaining observers are still served.
    /// </summary>
    private void DeliverPendingRecords()
    {
        this.flags.ClearFlag(FlushLockKeyHolder.FlushLockKey);
        foreach (var observer in new System.Collections.Generic.List<MutationObserver>(observers))
        {
            try
            {
                observer.DeliverRecords();
            }
            catch(System.Exception ex)
            {
                this.ActiveDocument.DispatchEvent(new ParseError2(ex));
            }
        }
    }
    
    /// <summary>
    /// An observer already in the list is not added a second time, so each one gets at most one
    /// delivery per pass.
    /// </summary>
    public void QueueWork(MutationObserver input)
    {
        if(!this.observers.Contains(input))
        {
            this.observers.Add(input);
        }
    }
    
    /// <summary>
    /// Sends the same reason string that DispatchEvent compares against childListReason. The
    /// attribute name, namespace and old value are left null.
    /// </summary>
    public void Publish(Node4 element, System.Collections.Generic.IList<Node4> newNodes, System.Collections.Generic.IList<Node4> removeNodes, Node4 before, Node4 after)
    {
        this.DispatchEvent(StringDecoder2.GetString(1580462552), element, null, null, null, newNodes, removeNodes, before, after);
    }
    
    /// <summary>
    /// Sends the reason string that DispatchEvent treats as attributesReason. The added and removed
    /// node lists are both the shared MutationRecord.EmptyNodes.
    /// </summary>
    public void PublishText(Node4 element, string attributeName, string attributeNamespace, string oldValue)
    {
        this.DispatchEvent(StringDecoder2.GetString(1580689171), element, attributeName, attributeNamespace, oldValue, MutationRecord.EmptyNodes, MutationRecord.EmptyNodes, null!, null!);
    }
    
    /// <summary>
    /// The reason strings are decoded again on each call and compared by value. At most one record
    /// per observer is produced, no matter how many of its registrations match.
    /// </summary>
    public void DispatchEvent(string reason, Node4 element, string? attributeName, string? attributeNamespace, string? oldValue, System.Collections.Generic.IList<Node4> newNodes, System.Collections.Generic.IList<Node4> removeNodes, Node4 before, Node4 after)
    {
        System.Collections.Generic.Dictionary<MutationObserver, string> interestedObservers = DictionaryPoolAccess.Rent();
        string attributesReason = StringDecoder2.GetString(1580689171);
        string characterDataReason = StringDecoder2.GetString(1580462568);
        string childListReason = StringDecoder2.GetString(1580462552);
        // The changed node matches every listener on it. Ancestors match only listeners whose
        // options set GetSubtree.
        for (Node4 node = element; node != null; node = node.ParentNode)
        {
            if(node.GetOrCreateStore().GetListeners() is { } listeners)
            {
                foreach (var listener in listeners)
                {
                    var options = listener.target;
                    if(!ReferenceEquals(node, element) && !options.GetSubtree())
                    {
                        continue;
                    }
                    
                    if(reason == attributesReason && options.GetAttributes() == false)
                    {
                        continue;
                    }
                    
                    // With an attribute filter, the attribute passes only if its name is in the
                    // filter and it has no namespace. A namespaced attribute never passes a
                    // filter.
                    if(reason == attributesReason && options.GetAttributeFilter() != null && !(options.GetAttributeFilter().Contains(attributeName) && attributeNamespace == null))
                    {
                        continue;
                    }
                    
                    if(reason == characterDataReason && options.GetCharacterData() == false)
                    {
                        continue;
                    }
                    
                    if(reason == childListReason && options.GetChildList() == false)
                    {
                        continue;
                    }
                    
                    var observer = listener.source;
                    // The first matching registration stores null. A later matching registration
                    // that asks for the old value overwrites it. For example, an observer on the
                    // element without attributeOldValue and on its parent with subtree and
                    // attributeOldValue gets one record that carries oldValue.
                    if(!interestedObservers.ContainsKey(observer))
                    {
                        interestedObservers[observer] = null!;
                    }
                    
                    if(reason == attributesReason && options.GetAttributeOldValue() || reason == characterDataReason && options.GetCharacterDataOldValue())
                    {
                        interestedObservers[observer] = oldValue!;
                    }
                }
            }
        }
        
        // Each record gets its own ItemCollection5 wrappers over the same node lists. Delivery is
        // scheduled only when at least one observer was interested.
        if(interestedObservers.Count > 0)
        {
            foreach (var pair in interestedObservers)
            {
                var record = new MutationRecord(reason, element, new ItemCollection5(newNodes), new ItemCollection5(removeNodes), before, after, attributeName, attributeNamespace, pair.Value!);
                pair.Key.QueueRecord(record);
            }
            
            ScheduleDelivery();
        }
        
        // The dictionary goes back to the pool on every path. DictionaryPool.Matches clears it
        // before it is reused.
        DictionaryPoolAccess.Return(interestedObservers);
    }
    
    /// <summary>
    /// Coalesces delivery. For example, three mutations made before the queued pass runs produce
    /// three queued records but only one enqueued DeliverPendingRecords.
    /// </summary>
    private void ScheduleDelivery()
    {
        if(this.flags.HasFlag(FlushLockKeyHolder.FlushLockKey))
        {
            return;
        }
        
        this.flags.SetFlag(FlushLockKeyHolder.FlushLockKey);
        GetHistoryManager().EnqueueWithState(new Action(this.DeliverPendingRecords), ActiveDocument);
    }

    /// <summary>
    /// Resolves from the innermost scope. This throws once Dispose19 has set scopes to null, or if
    /// the stack is empty.
    /// </summary>
    public object GetService(System.Type serviceType)
    {
        return this.scopes.Peek().GetService(serviceType);
    }

    /// <summary>
    /// Find makes a new dictionary with capacity 4. Matches clears a returned dictionary and always
    /// accepts it back.
    /// </summary>
    private sealed class DictionaryPool : ResourceBase<System.Collections.Generic.Dictionary<MutationObserver, string>>
    {
        private readonly int initialCapacity = 4;
        
        public DictionaryPool()
        {
            
        }
        
        public override System.Collections.Generic.Dictionary<MutationObserver, string> Find()
        {
            return new System.Collections.Generic.Dictionary<MutationObserver, string>(this.initialCapacity);
        }
        
        public override System.Boolean Matches(System.Collections.Generic.Dictionary<MutationObserver, string> dictionary)
        {
            dictionary.Clear();
            return true;
        }
    }
    
    private static class DictionaryPoolAccess
    {
        /// <summary>
        /// Built once for the type and shared by every session. Rent and Return go straight through
        /// to it.
        /// </summary>
        private static readonly ValueHolder6<System.Collections.Generic.Dictionary<MutationObserver, string>>? pool = new ParallelismProvider().CreateQueue(new DictionaryPool());
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static System.Collections.Generic.Dictionary<MutationObserver, string> Rent()
        {
            return DictionaryPoolAccess.pool!.GetValue();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void Return(System.Collections.Generic.Dictionary<MutationObserver, string> value)
        {
            DictionaryPoolAccess.pool!.SetValue(value);
        }
    }
    
    /// <summary>
    /// Dispose sets session to null, so only the first call restores the token. Nested scopes must
    /// be disposed innermost first. Disposing the outer scope first and the inner one last would
    /// leave the inner scope's saved token, which is the outer scope's token, in place.
    /// </summary>
    private sealed class CancellationScope : IDisposable
    {
        private DocumentSession2? session;
        
        private readonly System.Threading.CancellationToken previousToken;
        
        public CancellationScope(DocumentSession2 session, System.Threading.CancellationToken cancellationToken)
        {
            this.session = session;
            this.previousToken = session.cancelToken;
            if(cancellationToken.CanBeCanceled)
            {
                session.cancelToken = cancellationToken;
            }
        }
        
        public void Dispose()
        {
            if(this.session == null)
            {
                return;
            }
            
            this.session.cancelToken = this.previousToken;
            this.session = null;
        }
    }
    
    /// <summary>
    /// Fans each notification out to every registered INodeTreeEditor in registration order.
    /// Register returns the registration itself, and disposing it removes that registration.
    /// </summary>
    private sealed class HandlerRegistry : IBindingManager
    {
        private readonly System.Collections.Generic.List<HandlerRegistry.Registration> registrations;
        
        public HandlerRegistry()
        {
            this.registrations = new System.Collections.Generic.List<HandlerRegistry.Registration>();
        }
        
        public IDisposable Register(INodeTreeEditor listener)
        {
            var registration = new DocumentSession2.HandlerRegistry.Registration(this, listener);
            this.registrations.Add(registration);
            return registration;
        }
        
        private void Unregister(DocumentSession2.HandlerRegistry.Registration registration)
        {
            this.registrations.Remove(registration);
        }
        
        public void NotifyInserted(Node4 element, Node4 before)
        {
            foreach(var it in registrations)
            {
                // A registration whose handler was already cleared by Dispose is skipped, even if
                // it is still in the list.
                if(it.GetHandler() is {} handler)
                {
                    handler.ReplaceNode(element, before);
                }
            }
        }
        
        public void NotifyRemoved(Node4 element)
        {
            foreach(var it in registrations)
            {
                if(it.GetHandler() is {} handler)
                {
                    handler.RemoveNode(element);
                }
            }
        }
        
        public void NotifyDocumentChanged(Node4 element, Node4 attribute, DomDocument document, bool added)
        {
            foreach(var it in registrations)
            {
                if(it.GetHandler() is {} handler)
                {
                    handler.InsertNode(element, attribute, document, added);
                }
            }
        }
        
        public void NotifyActivated(Node4 element, DomDocument document)
        {
            foreach(var it in registrations)
            {
                if(it.GetHandler() is {} handler)
                {
                    handler.BindNode(element, document);
                }
            }
        }
        
        public void NotifyFocused(Node4 newChild)
        {
            foreach(var it in registrations)
            {
                if(it.GetHandler() is {} handler)
                {
                    handler.FocusNode(newChild);
                }
            }
        }
        
        internal sealed class Registration : IDisposable
        {
            private DocumentSession2.HandlerRegistry? owner;
            
            private INodeTreeEditor? handler;
            
            public Registration(DocumentSession2.HandlerRegistry owner, INodeTreeEditor listener)
            {
                this.owner = owner;
                this.handler = listener;
            }
            
            public void Dispose()
            {
                // Interlocked.Exchange clears the handler atomically, so only the first Dispose
                // goes on to unregister. Later or concurrent calls see null and return.
                if(System.Threading.Interlocked.Exchange(ref this.handler, null) == null)
                {
                    return;
                }
                
                this.owner!.Unregister(this);
                this.owner = null!;
            }
            
            public INodeTreeEditor GetHandler()
            {
                return this.handler!;
            }
        }
    }
    
    /// <summary>
    /// The static constructor registers a single flag name and stores its index in FlushLockKey.
    /// Every instance reports the same name list, which is published with Interlocked.Exchange once
    /// it is complete.
    /// </summary>
    private sealed class FlushLockKeyHolder : FlagSet5
    {
        public static readonly int FlushLockKey;
        
        private static readonly FlagSet5.FlagNameList flagNames;
        
        static FlushLockKeyHolder()
        {
            var names = new FlagSet5.FlagNameList();
            FlushLockKey = names.AddName(StringDecoder2.GetString(1580462433));
            System.Threading.Interlocked.Exchange(ref FlushLockKeyHolder.flagNames, names);
        }
        
        protected override FlagSet5.FlagNameList GetNameList()
        {
            return FlushLockKeyHolder.flagNames;
        }
    }
}
