internal sealed partial class BrowserWindow : ElementBase, IApplicationHost, System.IServiceProvider, System.IDisposable
{
    /// <summary>
    /// Callback that does nothing. It points at DelegateCache.Instance.Handle, whose body is empty.
    /// </summary>
    private static readonly System.Action<Element2> emptyElementHandler;
    private static readonly object syncRoot1;
    private static readonly object syncRoot2;
    private static readonly object syncRoot3;
    private static readonly object syncRoot4;
    private IScriptHost scriptHost;
    private static IGraphicsCanvas canvas;
    private static DefaultConfig defaultConfig;
    private static IResolver5 resolver;
    private IBrowserWindow browserWindow;
    private SharedState sharedState;
    /// <summary>
    /// GetService always asks the top entry, and BeginScope pushes a host built from the current
    /// top. So the most recently begun scope that is still open answers every service request.
    /// </summary>
    private System.Collections.Generic.Stack<IServiceHost> serviceScopes;
    private IDomImplementation domImplementation;
    /// <summary>
    /// ChangeInfo observers. ScheduleObserverNotification copies and walks them when its queued
    /// pass runs, and Dispose2 calls gyel on them before dropping the field.
    /// </summary>
    private OpenDocuments observers;
    /// <summary>
    /// Its DefaultRuleSet.DefaultRuleId entry gates ScheduleObserverNotification: while aqny
    /// reports that entry, no further pass is queued.
    /// </summary>
    private readonly OptionsBase flags;
    private static readonly object syncRoot5;
    private readonly DisposableSet disposable;
    private ISettingsBaseExport settings;
    private readonly AtomHolder atom;
    private readonly CssState css;
    private LogSink log;
    private ScriptHost script;
    private TimerHost timers;
    private static RuntimeHost runtimeHost;
    private SecurityContext security;
    private BrowserWindow parent;
    private Document3 activeDocument;
    private NetworkInternals network;
    private IResolver cssEngine;
    private static IDrawHandler runtimeFactory;
    private ContextMenu contextMenu;
    private EventLoop eventLoop;
    private TaskFactoryHolder taskFactory;
    private Cache<IResourceEntry> imageCache;

    static BrowserWindow()
    {
        emptyElementHandler = new System.Action<Element2>(DelegateCache.Instance.Handle);
        syncRoot1 = new object();
        syncRoot2 = new object();
        syncRoot3 = new object();
        syncRoot4 = new object();
        syncRoot5 = new object();
        // Double-checked creation. The outer test avoids the lock once a factory exists, and the
        // inner test stops two threads from each installing a HandlerRegistry.
        if (GetRuntimeFactory() == null)
        {
            lock (qfb.edqe)
            {
                if (GetRuntimeFactory() == null)
                {
                    SetRuntimeFactory(new HandlerRegistry());
                    // The subscription that Begin returns is not stored, so nothing here disposes
                    // it and the new fca instance stays registered for every forwarded call.
                    GetRuntimeFactory().Begin(new fca());
                }
            }
        }

        SetRuntimeHost(new RuntimeHost());
    }

    /// <summary>
    /// Registers an IItemLookup factory and then the window itself on the element through
    /// ServiceLocator.fhcu, and returns the result of the second call. The factory delegate is
    /// built once and cached in DelegateCache.filterCache, so later calls reuse the same instance.
    /// </summary>
    private static Element2 RegisterServices(Element2 element, BrowserWindow window)
    {
        System.Func<System.IServiceProvider, IItemLookup> lookupFactory = DelegateCache.filterCache;
        if (lookupFactory == null)
        {
            lookupFactory = new System.Func<System.IServiceProvider, IItemLookup>(DelegateCache.Instance.CreateItemLookup);
            DelegateCache.filterCache = lookupFactory;
        }

        ServiceLocator.fhcu<IItemLookup>(element, lookupFactory);
        return ServiceLocator.fhcu<BrowserWindow>(element, window);
    }

    public BrowserWindow CreateChild()
    {
        return this.CreateChild(this.Security);
    }

    /// <summary>
    /// The child shares this window's sharedState reference but has its own security context, and
    /// it points back here through Parent. The parameterless overload passes this window's
    /// Security.
    /// </summary>
    public BrowserWindow CreateChild(SecurityContext securityContext)
    {
        var child = new BrowserWindow(this.sharedState, securityContext);
        child.Parent = this;
        return child;
    }

    /// <summary>
    /// Pushes a host that ScopeFactory.dihc builds from the current top scope. The returned handle
    /// pops whatever is on top, so handles must be disposed in reverse order of creation. The stack
    /// must not be empty, because Peek throws on an empty Stack.
    /// </summary>
    public System.IDisposable BeginScope()
    {
        this.serviceScopes.Push(ScopeFactory.dihc(this.serviceScopes.Peek()));
        return ScopeDisposer.evhq(() => this.serviceScopes.Pop());
    }

    public System.IDisposable BeginScope(System.Action<Element2> configure)
    {
        this.serviceScopes.Push(ScopeFactory.dihc(this.serviceScopes.Peek(), configure));
        return ScopeDisposer.evhq(() => this.serviceScopes.Pop());
    }

    internal static RuntimeHost GetRuntimeHost()
    {
        return runtimeHost;
    }

    private static void SetRuntimeHost(RuntimeHost host)
    {
        runtimeHost = host;
    }

    public SecurityContext Security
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

    /// <summary>
    /// Exposes Parent as the host, so for a window made by CreateChild this is the window that
    /// created it.
    /// </summary>
    IApplicationHost IApplicationHost.GetHost()
    {
        return this.Parent;
    }

    public BrowserWindow Parent
    {
        get
        {
            return this.parent;
        }

        private set
        {
            this.parent = value;
        }
    }

    public Document3 ActiveDocument
    {
        get
        {
            return this.activeDocument;
        }

        set
        {
            this.activeDocument = value;
        }
    }

    public IRequestHandler Network => this.NetworkInternal;

    public NetworkInternals NetworkInternal
    {
        get
        {
            return this.network;
        }

        private set
        {
            this.network = value;
        }
    }

    public IResolver CSSEngine
    {
        get
        {
            return this.cssEngine;
        }

        set
        {
            this.cssEngine = value;
        }
    }

    public CssState CSS
    {
        get
        {
            return this.css;
        }
    }

    public DisposableSet Disposable
    {
        get
        {
            return this.disposable;
        }
    }

    public static IDrawHandler GetRuntimeFactory()
    {
        return runtimeFactory;
    }

    private static void SetRuntimeFactory(IDrawHandler factory)
    {
        runtimeFactory = factory;
    }

    public Document3 CreateDocument(Request request)
    {
        // When request.bipt() is false, the failure is reported through CssExceptions.bbur with
        // the value of bipp().akix(). The rest of the method expects a usable request.
        if (!request.bipt())
        {
            CssExceptions.bbur(StringTable.bbaj(1814804075), new object[] { request.bipp().akix() });
        }

        var documentType = DocumentTypes.dxp.bhdo.Equals(request.bipk().ecqn().bkzf()) ? DocumentTypes.dyb.bhfg : DocumentTypes.dyb.bhfe;

        // The new document becomes ActiveDocument before it receives the request, so ekzp and csqs
        // run with this window already pointing at it. The event is dispatched only after that
        // call chain returns.
        ActiveDocument = DOMImplementation.CreateDocument(documentType.duax(), string.Empty, null);
        ActiveDocument.ekzp(request).csqs();
        DispatchEvent(ErrorMessages.cidd(StringTable.bbaj(1814804043)));
        return ActiveDocument;
    }

    public void TrackDocument(ChangeInfo change)
    {
        if (this.observers.gyem(change))
            return;
        this.observers.__nf1d3c1e7e1b191f16b00ddfe(change);
    }

    public void NotifyElementChange(ChildNode target, System.Collections.Generic.IList<ChildNode> addedNodes, System.Collections.Generic.IList<ChildNode> removedNodes, ChildNode previousSibling, ChildNode nextSibling)
    {
        this.NotifyMutationListeners(StringTable.bbaj(1814804002), target, null, null, null, addedNodes, removedNodes, previousSibling, nextSibling);
    }

    /// <summary>
    /// Sends the type string that NotifyMutationListeners checks against gikz, gilj and gilf. Both
    /// node lists are IChangeItem.ckkt and both siblings are null.
    /// </summary>
    public void NotifyAttributeChange(ChildNode target, string attributeName, string attributeNamespace, string oldValue)
    {
        this.NotifyMutationListeners(StringTable.bbaj(1814815433), target, attributeName, attributeNamespace, oldValue, IChangeItem.ckkt, IChangeItem.ckkt, null, null);
    }

    /// <summary>
    /// Walks from target up through each ParentNode and collects every observer whose rules match.
    /// It then queues one record per observer and schedules a single notification pass. A rule on
    /// an ancestor counts only when rule.gild() is true. The dictionary maps each observer to its
    /// old value, so an observer that several rules match still gets one record.
    /// </summary>
    public void NotifyMutationListeners(string type, ChildNode target, string attributeName, string attributeNamespace, string oldValue, System.Collections.Generic.IList<ChildNode> addedNodes, System.Collections.Generic.IList<ChildNode> removedNodes, ChildNode previousSibling, ChildNode nextSibling)
    {
        var listeners = PooledDictionaries.Rent();
        for (ChildNode node = target; node != null; node = node.ParentNode)
        {
            var rules = node.amkn().bpwq();
            if (rules != null)
            {
                foreach (RuleList.abnl entry in rules)
                {
                    Rule rule = entry.gzlj;
                    if (node == target || rule.gild())
                    {
                        // Each test below applies to one type only and passes for all other types.
                        // The attribute type needs gikz and a matching gilj list, the type checked
                        // with gilb needs gilb, and the type sent by NotifyElementChange needs
                        // gikx.
                        if (type != StringTable.bbaj(1814815433) || rule.gikz())
                        {
                            // A null gilj list accepts any attribute. A non-null list needs
                            // attributeName in it and a null attributeNamespace, because && binds
                            // tighter than ||.
                            if (type != StringTable.bbaj(1814815433) || rule.gilj() == null || rule.gilj().Contains(attributeName) && attributeNamespace == null)
                            {
                                if (type != StringTable.bbaj(1814804018) || rule.gilb())
                                {
                                    if (type != StringTable.bbaj(1814804002) || rule.gikx())
                                    {
                                        var observer = entry.gzli;
                                        // The first match adds the observer with no old value. A
                                        // later match never clears a stored value, since it only
                                        // ever writes the same oldValue.
                                        if (!listeners.ContainsKey(observer))
                                        {
                                            listeners[observer] = null;
                                        }

                                        // Worked case: on an attribute change to E, observer O has
                                        // a rule on E with gilf false and a rule on E's parent
                                        // with gild and gilf true. O gets one entry, which is null
                                        // after E and oldValue after the parent.
                                        if (type == StringTable.bbaj(1814815433) && rule.gilf() || type == StringTable.bbaj(1814804018) && rule.gilh())
                                        {
                                            listeners[observer] = oldValue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (listeners.Count != 0)
        {
            foreach (var listener in listeners)
            {
                // Each observer gets its own IChangeItem, with fresh NodeList wrappers and the old
                // value stored for it. fgwu receives the record before any pass is scheduled.
                var record = new IChangeItem(type, target, new NodeList(addedNodes), new NodeList(removedNodes), previousSibling, nextSibling, attributeName, attributeNamespace, listener.Value);
                listener.Key.fgwu(record);
            }

            // Scheduled once per call, only after every record has been handed over, and only when
            // some observer matched.
            this.ScheduleObserverNotification();
        }

        PooledDictionaries.Return(listeners);
    }

    /// <summary>
    /// Queues on WindowEventLoop, tied to ActiveDocument, one pass that calls fgwt on every
    /// observer. aqnz is called before queuing, and aqoa runs at the start of the pass before any
    /// observer does.
    /// </summary>
    private void ScheduleObserverNotification()
    {
        if (this.flags.aqny(DefaultRuleSet.DefaultRuleId))
            return;
        this.flags.aqnz(DefaultRuleSet.DefaultRuleId);
        this.WindowEventLoop.bokb(new System.Action(() =>
        {
            this.flags.aqoa(DefaultRuleSet.DefaultRuleId);

            // Iterates a copy, so callbacks that add to or remove from observers do not change the
            // set walked in this pass.
            foreach (ChangeInfo observer in new System.Collections.Generic.List<ChangeInfo>(this.observers))
            {
                try
                {
                    observer.fgwt();
                }
                catch (System.Exception exception)
                {
                    // A failing observer is reported as an ErrorRecord event on ActiveDocument,
                    // and the loop goes on to the next observer.
                    this.ActiveDocument.DispatchEvent(new ErrorRecord(exception));
                }
            }
        }), this.ActiveDocument);
    }

    /// <summary>
    /// Must not be called after Dispose2, which sets serviceScopes to null.
    /// </summary>
    public object GetService(System.Type serviceType)
    {
        return this.serviceScopes.Peek().GetService(serviceType);
    }

    internal ContextMenu GetContextMenu()
    {
        return this.contextMenu;
    }

    private void SetContextMenu(ContextMenu menu)
    {
        this.contextMenu = menu;
    }

    public EventLoop WindowEventLoop
    {
        get
        {
            return this.eventLoop;
        }

        private set
        {
            this.eventLoop = value;
        }
    }

    public TaskFactoryHolder TaskFactory
    {
        get
        {
            return this.taskFactory;
        }

        private set
        {
            this.taskFactory = value;
        }
    }

    public Cache<IResourceEntry> ImageCache
    {
        get
        {
            return this.imageCache;
        }

        private set
        {
            this.imageCache = value;
        }
    }

    public AtomHolder Atom => this.atom;


    /// <summary>
    /// Returns at once when ewfr or ewfq reports true, and that early return also skips
    /// base.Dispose2. Otherwise, inside the ewfs scope, each owned part is disposed and its field
    /// cleared. The null checks turn any step already done into a no-op.
    /// </summary>
    protected override void Dispose2(bool disposing)
    {
        if (disposing)
        {
            if (this.disposable.ewfr() || this.disposable.ewfq())
                return;
            using (this.disposable.ewfs<Document3>())
            {
                if (this.ActiveDocument != null)
                {
                    this.ActiveDocument.Dispose();
                    this.ActiveDocument = null;
                }

                if (this.browserWindow != null)
                {
                    this.browserWindow.Dispose();
                    this.browserWindow = null;
                }

                if (this.observers != null)
                {
                    this.observers.gyel();
                    this.observers = null;
                }

                if (this.GetContextMenu() != null)
                {
                    this.GetContextMenu().Dispose();
                    this.SetContextMenu(null);
                }

                // The reference is only dropped, not disposed, because CreateChild hands the same
                // sharedState to child windows.
                this.sharedState = null;

                if (this.serviceScopes != null)
                {
                    // Stack enumeration runs from the top down, so the most recently begun scope
                    // is disposed first.
                    foreach (var scope in this.serviceScopes)
                    {
                        scope.Dispose();
                    }

                    this.serviceScopes = null;
                }

                if (this.NetworkInternal != null)
                {
                    this.NetworkInternal.Dispose();
                    this.NetworkInternal = null;
                }

                if (this.WindowEventLoop != null)
                {
                    this.WindowEventLoop.Dispose();
                    this.WindowEventLoop = null;
                }
            }
        }

        base.Dispose2(disposing);
    }

    /// <summary>
    /// Forward first registers the owner window's services on the element through RegisterServices,
    /// so the callback sees them already in place.
    /// </summary>
    private sealed class ActionForwarder
    {
        public BrowserWindow owner;

        public System.Action<Element2> callback;

        internal void Forward(Element2 element)
        {
            BrowserWindow.RegisterServices(element, this.owner);
            this.callback(element);
        }

    }

    /// <summary>
    /// Sends each IDrawHandler call to every subscribed IGraphEditor in subscription order, and
    /// skips any subscription whose handler Dispose has cleared. Draw maps to Connect, Measure to
    /// RemoveNode, Fill to Attach and __nadc2a6b0015708ba5ff85f47 to Detach.
    /// </summary>
    private sealed class HandlerRegistry : IDrawHandler
    {
        private readonly System.Collections.Generic.List<Subscription> subscriptions = new System.Collections.Generic.List<Subscription>();

        public System.IDisposable Begin(IGraphEditor editor)
        {
            var subscription = new Subscription(this, editor);
            this.subscriptions.Add(subscription);
            return subscription;
        }

        private void Unsubscribe(Subscription subscription)
        {
            this.subscriptions.Remove(subscription);
        }

        public void Draw(ChildNode source, ChildNode target)
        {
            foreach (var subscription in this.subscriptions)
            {
                if (subscription.GetHandler() == null)
                {
                    continue;
                }

                subscription.GetHandler().Connect(source, target);
            }
        }

        public void Measure(ChildNode node)
        {
            foreach (var subscription in this.subscriptions)
            {
                if (subscription.GetHandler() == null)
                {
                    continue;
                }

                subscription.GetHandler().RemoveNode(node);
            }
        }

        public void Paint(ChildNode source, ChildNode target, Document3 document, bool flag)
        {
            foreach (var subscription in this.subscriptions)
            {
                if (subscription.GetHandler() == null)
                {
                    continue;
                }

                subscription.GetHandler().__ne2203afce9f2526ca447c81e(source, target, document, flag);
            }
        }

        public void Fill(ChildNode node, Document3 document)
        {
            foreach (var subscription in this.subscriptions)
            {
                if (subscription.GetHandler() == null)
                {
                    continue;
                }

                subscription.GetHandler().Attach(node, document);
            }
        }

        public void __nadc2a6b0015708ba5ff85f47(ChildNode node)
        {
            foreach (var subscription in this.subscriptions)
            {
                if (subscription.GetHandler() == null)
                {
                    continue;
                }

                subscription.GetHandler().Detach(node);
            }
        }

        internal sealed class Subscription : System.IDisposable
        {
            private HandlerRegistry owner;

            private IGraphEditor handler;

            public Subscription(HandlerRegistry registry, IGraphEditor editor)
            {
                this.owner = registry;
                this.handler = editor;
            }

            public void Dispose()
            {
                // Exchange clears the handler and returns its old value atomically. So only the
                // first Dispose unsubscribes, even under concurrent calls, and later calls see
                // null and return.
                if (System.Threading.Interlocked.Exchange(ref this.handler, null) == null)
                    return;
                this.owner.Unsubscribe(this);
                this.owner = null;
            }

            public IGraphEditor GetHandler()
            {
                return this.handler;
            }
        }
    }

    [System.Serializable]
    private sealed partial class DelegateCache
    {
        public static System.Func<System.IServiceProvider, IItemLookup> filterCache;

        public static readonly DelegateCache Instance = new DelegateCache();

        internal void Handle(Element2 element)
        {
        }
    }

    private sealed class DefaultRuleSet : OptionsBase
    {
        /// <summary>
        /// The id that aqoc returns for the single option registered in the static constructor.
        /// ScheduleObserverNotification passes it to flags.
        /// </summary>
        public static readonly int DefaultRuleId;
        private static readonly OptionsBase.OptionRegistry registry;

        static DefaultRuleSet()
        {
            var optionRegistry = new OptionsBase.OptionRegistry();
            DefaultRuleId = optionRegistry.aqoc(StringTable.bbaj(1814804413));
            System.Threading.Interlocked.Exchange(ref registry, optionRegistry);
        }

        protected override OptionsBase.OptionRegistry CreateState()
        {
            return registry;
        }
    }
    /// <summary>
    /// Produce makes dictionaries with an initial capacity of 4. Accepts clears the dictionary and
    /// always returns true, so every returned dictionary is taken back empty.
    /// </summary>
    private sealed class DictionaryPool : ResolverBase2<System.Collections.Generic.Dictionary<ChangeInfo, string>>
    {
        private readonly int capacity = 4;

        public override System.Collections.Generic.Dictionary<ChangeInfo, string> Produce()
        {
            return new System.Collections.Generic.Dictionary<ChangeInfo, string>(this.capacity);
        }

        public override bool Accepts(System.Collections.Generic.Dictionary<ChangeInfo, string> dictionary)
        {
            dictionary.Clear();
            return true;
        }
    }

    private static class PooledDictionaries
    {
        private static readonly ProviderBase<System.Collections.Generic.Dictionary<ChangeInfo, string>> pool;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static System.Collections.Generic.Dictionary<ChangeInfo, string> Rent()
        {
            return PooledDictionaries.pool.__n84fbba32759406d204701778();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void Return(System.Collections.Generic.Dictionary<ChangeInfo, string> dictionary)
        {
            PooledDictionaries.pool.__n8065cd32495c67eb1fd57fc6(dictionary);
        }
    }
}
