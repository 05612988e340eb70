/// <summary>
/// Holds per-scope state: a filter context, a timed value that picks node levels, and settings and
/// flags read from a report section. Clones share the first handle's state through root and keep
/// only their own active flag.
/// </summary>
internal sealed class ScopeHandle : System.IDisposable {
    private ScopeHandle root;
    private ITimedValue timedValue;
    private FilterContext filterContext;
    private readonly bool isShared;
    private ResourceResolver3 session;
    private readonly bool isReadOnly;
    private bool isActive;
    internal ScopeHandle(Node4 node, System.IO.TextWriter writer, ReportSection2 section) {
        Pair2<ITimedValue, FilterContext> pair = new Pair2<ITimedValue, FilterContext>(section.Document(), section.Style().__nd469fd41f55220dcaba2daf6(node.cthe.epve(), section, writer, node.cthe.Context));
        // The settings and the enabled flag are read while the registry binding is in place; the
        // binding ends when the using block closes.
        using (Registrations.CollectionRegistrations.BindRegistry(node.cthe, section, pair)) {
            session = section.Settings();
            isReadOnly = section.IsEnabled();
        }
        root = this;
        timedValue = pair.GetFirst();
        // In Full compression mode an ElementTypeResolver is added, combined with any existing
        // timed value through CombinedMask.
        if (session != null && session.GetSession().drlr().duvk() == CompressionMode2.Full) {
            if (timedValue != null) {
                timedValue = new CombinedMask(timedValue, new ElementTypeResolver());
            } else {
                timedValue = new ElementTypeResolver();
            }
        }
        isShared = section.IsLocked();
        filterContext = pair.GetSecond();
    }
    /// <summary>
    /// A clone's own fields stay unset, so disposing it releases nothing but its link to root.
    /// </summary>
    private ScopeHandle(ScopeHandle other) {
        root = other.root;
    }
    internal bool GetIsActive() {
        return isActive;
    }
    internal void SetIsActive(bool value) {
        isActive = value;
    }
    internal FilterContext GetHandle() {
        return root.filterContext;
    }
    internal bool GetIsShared() {
        return root.isShared;
    }
    internal bool GetIsReadOnly() {
        return root.isReadOnly;
    }
    internal ResourceResolver3 GetSession() {
        return root.session;
    }
    private ITimedValue GetTimedValue() {
        return root.timedValue;
    }
    public void Dispose() {
        if (filterContext != null) {
            filterContext.Dispose();
            filterContext = null;
        }
        timedValue = null;
        root = null;
        session = null;
    }
    internal ScopeHandle Clone() {
        return new ScopeHandle(this);
    }
    /// <summary>
    /// Returns 1 when there is no timed value or when its timestamp shares no bit with the node's
    /// flags; flags 0b0100 against timestamp 0b0011 give 1.
    /// </summary>
    internal short ResolveLevel(Node4 node) {
        if (GetTimedValue() == null) {
            return 1;
        }
        long flags = NodeFlagSource.GetNodeFlags(node);
        if ((GetTimedValue().GetTimestamp() & flags) == 0L) {
            return 1;
        }
        return GetTimedValue().ResolveKind(node);
    }
}
