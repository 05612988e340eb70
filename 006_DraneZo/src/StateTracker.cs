/// <summary>
/// Tracks named style scopes that move through decoded state names, plus pending requests keyed by
/// owner and property. Names come from CSS values whose text starts with a decoded prefix.
/// InitializeState creates a scope per name, AttachHandler stores callbacks on scopes whose names
/// were registered, and InvokeCallbacks runs them and makes the tracker inactive. AddRequest works
/// only while active and ApplyChanges only afterwards, so InvokeCallbacks must come between them.
/// CopySnapshot and ApplyChanges advance a scope and copy group lists, so later edits by the caller
/// do not reach the stored copies.
/// </summary>
internal sealed class StateTracker {
    /// <summary>
    /// True from construction until InvokeCallbacks; AddRequest needs it true and ApplyChanges
    /// needs it false.
    /// </summary>
    private bool active;
    /// <summary>
    /// Set when AttachHandler stores a callback and cleared once InvokeCallbacks has run them.
    /// </summary>
    private bool dirty;
    /// <summary>
    /// Filled by RegisterName, which skips empty and duplicate names; AttachHandler keeps callbacks
    /// only for names listed here.
    /// </summary>
    private System.Collections.Generic.List<string> registeredNames;
    /// <summary>
    /// One scope per class name; the scope's own name string marks which state it is in.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, StyleScope> states;
    /// <summary>
    /// Holds at most one request per owner and property pair; a later AddRequest for the same pair
    /// replaces the earlier one.
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Tuple<IPropertySet, CssValue3>, PendingRequest> pendingRequests;
    public StateTracker() {
        SetStates(new System.Collections.Generic.Dictionary<string, StyleScope>());
        SetPendingRequests(new System.Collections.Generic.Dictionary<System.Tuple<IPropertySet, CssValue3>, PendingRequest>());
        SetActive(true);
        SetDirty(false);
        SetRegisteredNames(new System.Collections.Generic.List<string>());
    }
    internal bool Active() {
        return active;
    }
    internal void SetActive(bool value) {
        active = value;
    }
    internal bool Dirty() {
        return dirty;
    }
    internal void SetDirty(bool value) {
        dirty = value;
    }
    internal System.Collections.Generic.List<string> RegisteredNames() {
        return registeredNames;
    }
    private void SetRegisteredNames(System.Collections.Generic.List<string> value) {
        registeredNames = value;
    }
    internal System.Collections.Generic.Dictionary<string, StyleScope> States() {
        return states;
    }
    private void SetStates(System.Collections.Generic.Dictionary<string, StyleScope> value) {
        states = value;
    }
    internal System.Collections.Generic.Dictionary<System.Tuple<IPropertySet, CssValue3>, PendingRequest> PendingRequests() {
        return pendingRequests;
    }
    private void SetPendingRequests(System.Collections.Generic.Dictionary<System.Tuple<IPropertySet, CssValue3>, PendingRequest> value) {
        pendingRequests = value;
    }
    /// <summary>
    /// Drops exactly one leading character when a ColorParser's CSSText or a RawCssValue's string
    /// starts with the decoded prefix; any other value gives null.
    /// </summary>
    public string GetClassName(CssValue3 value) {
        ColorParser parser = value as ColorParser;
        if (parser != null) {
            if (parser.CSSText.StartsWith(StringDecoder2.GetString(1580711850))) {
                return parser.CSSText.Substring(1);
            }
        }
        RawCssValue raw = value as RawCssValue;
        if (raw != null) {
            if (raw.GetStringValue().StartsWith(StringDecoder2.GetString(1580711850))) {
                return raw.GetStringValue().Substring(1);
            }
        }
        return null;
    }
    public void RegisterName(string name) {
        if (string.IsNullOrEmpty(name)) {
            return;
        }
        if (RegisteredNames().Contains(name)) {
            return;
        }
        RegisteredNames().Add(name);
    }
    public void InitializeState(CssValue3 value) {
        string name = GetClassName(value);
        if (!string.IsNullOrEmpty(name)) {
            // Replaces any existing scope object for that name with a new one in the initial
            // state.
            States()[name] = new StyleScope(StringDecoder2.GetString(1580289112));
        }
    }
    public StyleScope AttachHandler(CssValue3 value, IPropertySet owner, CssValue3 property, System.Action callback) {
        string name = GetClassName(value);
        StyleScope scope;
        // A null or unknown name gets a scope in another decoded state that is returned but never
        // stored in States.
        if (name == null || !States().TryGetValue(name, out scope)) {
            scope = new StyleScope(StringDecoder2.GetString(1580452586));
        }
        // In the initial state a registered name keeps the callback, replacing one stored for the
        // same owner and property; an unregistered name renames the scope, so the initial-state
        // checks no longer match it.
        if (scope.GetName() == StringDecoder2.GetString(1580289112)) {
            if (RegisteredNames().Contains(name)) {
                SetDirty(true);
                scope.Callbacks[System.Tuple.Create<IPropertySet, CssValue3>(owner, property)] = callback;
            } else {
                scope.SetName(StringDecoder2.GetString(1580452586));
            }
        }
        return scope;
    }
    public void CopySnapshot(string name, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> groups, IPropertySet owner) {
        StyleScope scope = null;
        // Only a scope still in the initial state advances to the second state, and the owner's
        // groups are filled only when it has none.
        States().TryGetValue(name, out scope);
        if (scope != null) {
            if (scope.GetName() == StringDecoder2.GetString(1580289112)) {
                scope.SetName(StringDecoder2.GetString(1580289134));
                scope.SetOwner(owner);
                if (owner.Groups() == null) {
                    // Each list is copied and the comparer kept, so later changes to groups do not
                    // alter the owner's copy.
                    owner.Groups(new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>(groups.Count, groups.Comparer));
                    foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<int>> pair in groups) {
                        owner.Groups().Add(pair.Key, new System.Collections.Generic.List<int>(pair.Value));
                    }
                }
            }
        }
    }
    public void AddRequest(IPropertySet owner, CssValue3 property, System.Action<System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>> callback, System.Collections.Generic.List<string> names, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dependencies) {
        if (!Active()) {
            return;
        }
        // Requests with no names and no dependencies are not stored, and an owner with no Owner
        // set becomes its own owner.
        if (names.Count != 0 || dependencies.Count != 0) {
            if (owner.Owner() == null) {
                owner.Owner(owner);
            }
            PendingRequest request = new PendingRequest(callback, names, dependencies);
            PendingRequests()[System.Tuple.Create<IPropertySet, CssValue3>(owner, property)] = request;
        }
    }
    public void InvokeCallbacks() {
        // Callbacks run only when dirty, but the tracker goes inactive either way, so later
        // AddRequest calls are ignored and ApplyChanges starts acting.
        if (Dirty()) {
            foreach (StyleScope scope in States().Values) {
                foreach (System.Action callback in scope.Callbacks.Values) {
                    callback.Invoke();
                }
            }
            SetDirty(false);
        }
        SetActive(false);
    }
    public void ApplyChanges(string name, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> groups, System.Nullable<int> priority, System.Collections.Generic.List<TextLayoutContext> contexts) {
        if (Active()) {
            return;
        }
        PendingRequest request;
        StyleScope scope = null;
        States().TryGetValue(name, out scope);
        if (scope != null) {
            // Acts only on scopes in the second state, which CopySnapshot sets.
            if (scope.GetName() == StringDecoder2.GetString(1580289134)) {
                scope.SetPriority(priority);
                // The comparison is by reference: passing the dictionary already stored skips the
                // work, while any other dictionary is copied in and pending requests are checked
                // again.
                if (scope.GetIndex() != groups) {
                    scope.SetIndex(new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>(groups.Count, groups.Comparer));
                    System.Collections.Generic.List<string> dependencyNames;
                    System.Nullable<int> contextIndex;
                    System.Collections.Generic.List<int> entries;
                    foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<int>> pair in groups) {
                        scope.GetIndex().Add(pair.Key, new System.Collections.Generic.List<int>(pair.Value));
                    }
                    foreach (System.Collections.Generic.KeyValuePair<System.Tuple<IPropertySet, CssValue3>, PendingRequest> pending in PendingRequests()) {
                        CssValue3 property = pending.Key.Item2;
                        request = pending.Value;
                        // Only requests stored for ValueCatalog.Palette.None are considered.
                        if (property != (CssValue3)ValueCatalog.Palette.None) {
                            continue;
                        }
                        dependencyNames = null;
                        request.GetDependencies().TryGetValue(name, out dependencyNames);
                        if (dependencyNames == null) {
                            continue;
                        }
                        contextIndex = request.GetContextIndex();
                        // A missing or out-of-range context index marks the request invalid
                        // instead of being used; e.g. index 2 with two contexts is invalid.
                        if (!contextIndex.HasValue || contextIndex.GetValueOrDefault() >= contexts.Count) {
                            request.SetInvalid(true);
                            continue;
                        }
                        // The first dependency found in groups marks that context modified and
                        // runs the callback once with the request's argument; break stops further
                        // matches from repeating it.
                        foreach (string dependencyName in dependencyNames) {
                            entries = null;
                            groups.TryGetValue(dependencyName, out entries);
                            if (entries != null) {
                                contexts[request.GetContextIndex().Value].GetOptions().SetModified(true);
                                request.GetCallback().Invoke(request.GetArgument());
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
