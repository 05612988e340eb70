internal sealed partial class ScopedSubscription : System.IDisposable {
    private Element6 element;
    private readonly ResolvedDescriptor descriptor;
    private System.Threading.CancellationTokenSource cancellation;
    private System.Action disposeAction;
    private static readonly System.Action NoOp = new System.Action(ScopedSubscription.NoOpHandler.Instance.DoNothing);
    public static void ReleaseSubscription(ISheetReference reference) {
        Element6 target = (Element6)reference;
        System.IDisposable existing = target.GetUserData(StringDecoder2.GetString(1580262781)) as System.IDisposable;
        if (existing != null) {
            existing.Dispose();
            target.SetUserData(StringDecoder2.GetString(1580262781), null);
        }
    }
    public static void AttachSubscription(ISheetReference reference) {
        Element6 target = (Element6)reference;
        System.IDisposable existing = target.GetUserData(StringDecoder2.GetString(1580262781)) as System.IDisposable;
        if (existing != null) {
            existing.Dispose();
        }
        target.SetUserData(StringDecoder2.GetString(1580262781), new ScopedSubscription(target));
    }
    public void Dispose() {
        cancellation.Cancel();
        if (descriptor.GetStyleSheet() != null) {
            ((IRuleCollection2)element.OwnerDocument.StyleSheets).Remove(descriptor.GetStyleSheet());
        }
        if (disposeAction != null) {
            disposeAction.Invoke();
        }
    }
    [System.Serializable]
    private sealed class NoOpHandler {
        public static readonly ScopedSubscription.NoOpHandler Instance = new ScopedSubscription.NoOpHandler();
        internal void DoNothing() {
        }
    }
    private sealed class ReadyHandlers {
        public ScopedSubscription owner;
        public Element6 element;
        public System.Action OnReady;
        public System.Action OnNotReady;
        internal void ClearDisposeAction() {
            if (System.Threading.Interlocked.Exchange<System.Action>(ref owner.disposeAction, ScopedSubscription.NoOp) != ScopedSubscription.NoOp) {
                element.OwnerDocument.UserData.UnlockMutations(Node4.NodeMutationEvents.MutationLock);
            }
        }
        internal void NotifyReady() {
            element.DispatchEvent(DomEvent.Create(StringDecoder2.GetString(1580435103)));
        }
        internal void NotifyNotReady() {
            element.DispatchEvent(DomEvent.Create(StringDecoder2.GetString(1580488331)));
        }
    }
    private sealed class ReadyContext {
        public IResourceFactory factory;
        public ResolvedResource state;
        public string propertyName;
        public WorkQueue2 eventHost;
        public DomDocument payload;
        public ScopedSubscription.ReadyHandlers handlers;
        internal void BindProperty() {
            factory.Bind(state, propertyName);
        }
        internal void OnResult(CompletionArgs args) {
            state.IsReady = true;
            if (args.Succeeded()) {
                System.Action onReady = handlers.OnReady;
                if (onReady == null) {
                    onReady = new System.Action(handlers.NotifyReady);
                    handlers.OnReady = onReady;
                }
                eventHost.Attach(onReady, LookupKey3.Default, (object)payload);
            } else {
                System.Action onNotReady = handlers.OnNotReady;
                if (onNotReady == null) {
                    onNotReady = new System.Action(handlers.NotifyNotReady);
                    handlers.OnNotReady = onNotReady;
                }
                eventHost.Attach(onNotReady, LookupKey3.Default, (object)payload);
            }
            handlers.owner.disposeAction.Invoke();
        }
    }
}
