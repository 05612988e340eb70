/// <summary>
/// Gathers several independent types. ManifestIndex reads a root map once, under a lock, into
/// name-keyed tables: all entries, an active subset, a pinned subset, and group names keyed by
/// position, which its getters then expose. A set of small operator classes each report a kind name
/// and act on an ExecutionContext by popping or peeking an operand, then pushing a result or
/// changing the current scope. PendingPromise settles once, either directly or through a queued job
/// that calls a thenable's then function; on settling it hands its queued reactions to
/// PromiseContinuations and completes its TaskCompletionSource. The remaining types convert
/// System.Drawing brushes to fill sources, hand out a resolved master once per iteration cycle, lay
/// out characters from an origin point, and build an XmlDocument with no resolver.
/// </summary>
internal sealed class ManifestIndex {
    /// <summary>
    /// The map that Load reads from; it is kept so the tables below can all be built from one
    /// source.
    /// </summary>
    private INamedValueMap root;
    /// <summary>
    /// Set to true as soon as root holds the overlay key, even when that child then resolves to no
    /// map and every table stays empty.
    /// </summary>
    private bool hasOverlay;
    private INamedValueMap overlayNode;
    private IMutableNodeList overlayNodes;
    private INamedValueMap defaultNode;
    private IMutableNodeList dataNodes;
    /// <summary>
    /// Null until Load first runs, and that null is the "not loaded" signal. It is volatile because
    /// Load tests it outside the lock before taking the lock.
    /// </summary>
    private volatile DefaultValueDictionary<string, NamedTarget> entries;
    private object syncRoot = new object();
    /// <summary>
    /// Built from the base state, then changed by the shown and hidden lists. It holds the same
    /// NamedTarget instances as entries, not separately parsed copies.
    /// </summary>
    private DefaultValueDictionary<string, NamedTarget> activeEntries = new DefaultValueDictionary<string, NamedTarget>();
    private DefaultValueDictionary<string, NamedTarget> pinnedEntries = new DefaultValueDictionary<string, NamedTarget>();
    /// <summary>
    /// Maps a member's GetPosition value to the name of the data group it was found in.
    /// </summary>
    private DefaultValueDictionary<int, string> namesByCode = new DefaultValueDictionary<int, string>();
    /// <summary>
    /// Loads at once, so entries is non-null and every getter has its final content as soon as
    /// construction returns.
    /// </summary>
    public ManifestIndex(INamedValueMap root) {
        this.root = root;
        Load();
    }
    /// <summary>
    /// Returns the table itself rather than a copy, so a caller that edits it changes the index
    /// seen by everyone else.
    /// </summary>
    internal DefaultValueDictionary<string, NamedTarget> GetActiveEntries() {
        return activeEntries;
    }
    internal DefaultValueDictionary<string, NamedTarget> GetPinnedEntries() {
        return pinnedEntries;
    }
    internal DefaultValueDictionary<int, string> GetNamesByCode() {
        return namesByCode;
    }
    internal DefaultValueDictionary<string, NamedTarget> GetEntries() {
        return entries;
    }
    public bool HasOverlay() {
        return hasOverlay;
    }
    /// <summary>
    /// Double-checked locking: the outer test avoids the lock once loaded, and the inner test stops
    /// a second thread that waited on the lock from loading again. Each early return leaves the
    /// later tables empty. For example, if the overlay has the entries list but no defaults key,
    /// entries is filled while the active, pinned and group tables stay empty.
    /// </summary>
    internal void Load() {
        if (entries == null) {
            lock (syncRoot) {
                if (entries != null) {
                    return;
                }
                // Created before the first early return, so a root without the overlay key still
                // ends up loaded, with an empty but non-null table, and later calls return at
                // once.
                entries = new DefaultValueDictionary<string, NamedTarget>();
                if (!root.ContainsKey(StringDecoder2.GetString(1581156712))) {
                    return;
                }
                IStreamObject overlayObject = root.GetChild(StringDecoder2.GetString(1581156712));
                // A child may be a reference (HasWav) that has to be resolved before it is read as
                // a map. The same resolve-or-use-directly pattern is repeated for every child read
                // below.
                INamedValueMap overlay = overlayObject.HasWav() ? overlayObject.GetWav().Resolve().AsMap() : overlayObject.AsMap();
                hasOverlay = true;
                overlayNode = overlay;
                if (overlay == null) {
                    return;
                }
                if (!overlay.ContainsKey(StringDecoder2.GetString(1581156701))) {
                    return;
                }
                IStreamObject nodesObject = overlay.GetChild(StringDecoder2.GetString(1581156701));
                IMutableNodeList nodes = nodesObject.HasWav() ? nodesObject.GetWav().Resolve().GetSdl() : nodesObject.GetSdl();
                overlayNodes = nodes;
                if (nodes != null) {
                    for (int i = 0; i < nodes.GetCount(); i++) {
                        IStreamObject item = nodes[i];
                        // Items that do not convert to a NamedTarget are skipped. When two items
                        // share a label, the first one is kept and the later one is dropped.
                        NamedTarget entry = FieldReference2.FromFieldBegin(item.HasWav() ? item.GetWav().Resolve().AsMap() : item.AsMap()) as NamedTarget;
                        if (entry != null && !entries.ContainsKey(entry.GetLabel())) {
                            entries.Add(entry.GetLabel(), entry);
                        }
                    }
                }
                if (!overlay.ContainsKey(StringDecoder2.GetString(1580717241))) {
                    return;
                }
                IStreamObject defaultObject = overlay.GetChild(StringDecoder2.GetString(1580717241));
                INamedValueMap defaults = defaultObject.HasWav() ? defaultObject.GetWav().Resolve().AsMap() : defaultObject.AsMap();
                defaultNode = defaults;
                if (defaults == null) {
                    return;
                }
                // Applies the base state to every entry: one state name removes all of them from
                // the active table, and another adds all of them. Any other name, or a state
                // object that is not a name, leaves the table unchanged.
                if (defaults.ContainsKey(StringDecoder2.GetString(1581182256))) {
                    IStreamObject stateObject = defaults.GetChild(StringDecoder2.GetString(1581182256));
                    if (stateObject.HasYuv()) {
                        string baseState = stateObject.GetYuv().GetName();
                        foreach (string key in entries.Keys) {
                            NamedTarget entry = entries[key];
                            if (baseState == StringDecoder2.GetString(1580271869)) {
                                if (activeEntries.ContainsKey(entry.GetLabel())) {
                                    activeEntries.Remove(entry.GetLabel());
                                }
                            } else if (baseState == StringDecoder2.GetString(1581156694)) {
                                if (!activeEntries.ContainsKey(entry.GetLabel())) {
                                    activeEntries.Add(entry.GetLabel(), entry);
                                }
                            }
                        }
                    }
                }
                // The order matters: the shown list is applied after the base state, and the
                // hidden list after the shown list. An entry named in both lists therefore ends up
                // inactive. For example, if the base state adds A, B and C and the hidden list
                // names B, the active table holds A and C.
                IMutableNodeList shown = SearchHelpers.ResolvePath(defaults, StringDecoder2.GetString(1581156694));
                if (shown != null) {
                    for (int k = 0; k < shown.GetCount(); k++) {
                        INamedValueMap map = shown[k].AsMap();
                        if (map != null) {
                            NamedTarget entry = FieldReference2.FromFieldBegin(map) as NamedTarget;
                            // Looks the parsed entry up in entries by its label, so the active
                            // table holds the instance taken from the overlay list rather than the
                            // one just parsed.
                            entry = entry != null ? entries[entry.GetLabel()] : null;
                            if (entry != null && !activeEntries.ContainsKey(entry.GetLabel())) {
                                activeEntries.Add(entry.GetLabel(), entry);
                            }
                        }
                    }
                }
                IMutableNodeList hidden = SearchHelpers.ResolvePath(defaults, StringDecoder2.GetString(1580271869));
                if (hidden != null) {
                    for (int l = 0; l < hidden.GetCount(); l++) {
                        INamedValueMap map = hidden[l].AsMap();
                        if (map != null) {
                            NamedTarget entry = FieldReference2.FromFieldBegin(map) as NamedTarget;
                            entry = entry != null ? entries[entry.GetLabel()] : null;
                            if (entry != null && activeEntries.ContainsKey(entry.GetLabel())) {
                                activeEntries.Remove(entry.GetLabel());
                            }
                        }
                    }
                }
                // Each data node is a list. The first item in it that yields a text cursor
                // supplies the group name, read from its first line. Every map item in that list
                // that converts to a NamedTarget is then keyed by position to that name. Groups
                // with no text, or with an empty name, are skipped entirely.
                dataNodes = SearchHelpers.ResolvePath(defaults, StringDecoder2.GetString(1580234158));
                if (dataNodes != null) {
                    for (int m = 0; m < dataNodes.GetCount(); m++) {
                        IMutableNodeList group = dataNodes[m].GetSdl();
                        if (group != null) {
                            string groupName = null;
                            for (int n = 0; n < group.GetCount(); n++) {
                                ITextCursor cursor = group[n].GetEpg();
                                if (cursor != null) {
                                    groupName = cursor.ReadLine();
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(groupName)) {
                                for (int p = 0; p < group.GetCount(); p++) {
                                    INamedValueMap map = group[p].AsMap();
                                    if (map != null) {
                                        NamedTarget member = FieldReference2.FromFieldBegin(map) as NamedTarget;
                                        if (member != null) {
                                            // Assigning through the indexer overwrites, so when
                                            // one position appears in two groups, the group read
                                            // later wins.
                                            namesByCode[member.GetPosition()] = groupName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Pinned entries are collected independently of the active table; an entry can be
                // pinned whether or not it is active.
                IMutableNodeList pinned = SearchHelpers.ResolvePath(defaults, StringDecoder2.GetString(1581219577));
                if (pinned != null) {
                    for (int q = 0; q < pinned.GetCount(); q++) {
                        INamedValueMap map = pinned[q].AsMap();
                        if (map != null) {
                            NamedTarget entry = FieldReference2.FromFieldBegin(map) as NamedTarget;
                            entry = entry != null ? entries[entry.GetLabel()] : null;
                            if (entry != null && !pinnedEntries.ContainsKey(entry.GetLabel())) {
                                pinnedEntries.Add(entry.GetLabel(), entry);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns null for an unknown name instead of throwing. It relies on entries being non-null,
    /// which the constructor's call to Load ensures.
    /// </summary>
    internal FieldReference2 GetEntry(string name) {
        if (!entries.ContainsKey(name)) {
            return null;
        }
        return entries[name];
    }
    internal INamedValueMap GetOverlayNode() {
        return overlayNode;
    }
    internal IMutableNodeList GetOverlayNodes() {
        return overlayNodes;
    }
    internal INamedValueMap GetDefaultNode() {
        return defaultNode;
    }
    internal IMutableNodeList GetDataNodes() {
        return dataNodes;
    }
}
[System.Serializable]
internal sealed class VoidMarkerSerializer : ComponentRegistry6 {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580235074);
    }
    public override bool Process(ExecutionContext context) {
        // Pops the top of the value stack and pushes it back onto the context as a
        // ProtocolMessage. The cast throws InvalidCastException if the popped value is not one.
        context.Push((ProtocolMessage)context.GetValueStackView().Pop());
        return true;
    }
}
[System.Serializable]
internal sealed class MarkerSerializer2 : ElementSet {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580207015);
    }
    public override bool Process(ExecutionContext context) {
        // Uses no operands; it only starts a new path in the current scope.
        context.GetCurrentScope().CreatePath();
        return true;
    }
}
[System.Serializable]
internal sealed class TextGlyphRun : TextItem, System.Runtime.Serialization.ISerializable {
    private ArrayNode glyphFont;
    /// <summary>
    /// Advance and Left are kept in inherited properties. Only the font is held by this class.
    /// </summary>
    public TextGlyphRun(ArrayNode glyphFont, float advance, float left, string text) : base(text, '\0', StringDecoder2.GetString(1581229746)) {
        this.glyphFont = glyphFont;
        Advance = advance;
        Left = left;
    }
    /// <summary>
    /// The base constructor restores the inherited state; here only the font is read back, under
    /// the same key that GetObjectData writes.
    /// </summary>
    public TextGlyphRun(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        glyphFont = (ArrayNode)info.GetValue(StringDecoder2.GetString(1580226385), typeof(ArrayNode));
    }
    public ArrayNode GetGlyphFont() {
        return glyphFont;
    }
    public override string GetDescription() {
        return StringDecoder2.GetString(1581229746);
    }
    public override int GetHashCode() {
        return 0;
    }
    public override bool Equals(object other) {
        return false;
    }
    /// <summary>
    /// The copy shares the same glyphFont instance, because only the reference is passed to the
    /// constructor.
    /// </summary>
    public override object Clone() {
        return new TextGlyphRun(glyphFont, Advance, Left, Text);
    }
    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        // Base data is written first and the font is added under the key that the deserialization
        // constructor reads; the two keys must stay identical.
        base.GetObjectData(info, context);
        info.AddValue(StringDecoder2.GetString(1580226385), glyphFont, typeof(ArrayNode));
    }
}
[System.Serializable]
internal sealed class CeilingNumberSerializer : BuiltinObjectList {
    private bool initialized = false;
    public CeilingNumberSerializer() {
        if (!initialized) {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public CeilingNumberSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580233511);
    }
    private void InitializeAllowedTypes() {
        // Limits the accepted operand to NumericValue3.
        allowedTypes = new System.Type[]{typeof(NumericValue3)};
    }
    public override bool Process(ExecutionContext context) {
        // The operand is peeked rather than popped, so it stays on the stack under the pushed
        // result.
        NumericValue3 value = context.PeekDnh();
        double result = System.Math.Ceiling(value.ToDouble());
        // An integer operand gives an integer result, and anything else gives a double. For
        // example, 2.3 becomes 3.0 as a double, and an integer-typed value of -2 stays -2 as an
        // int.
        if (context.OperandIs(typeof(IntegerValue6))) {
            context.Push((int)result);
        } else {
            context.Push(result);
        }
        return true;
    }
}
[System.Serializable]
internal sealed class ValueWriterSerializer : OperatorSet {
    private bool initialized = false;
    public ValueWriterSerializer() {
        if (!initialized) {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public ValueWriterSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1581232084);
    }
    private void InitializeAllowedTypes() {
        allowedTypes = new System.Type[]{typeof(NumericValue3)};
    }
    public override bool Process(ExecutionContext context) {
        NumericValue3 value = context.PeekDnh();
        // Peeks the numeric operand without removing it and sets it as the current scope's width,
        // narrowed to float.
        context.GetCurrentScope().SetWidth(value.ToSingle());
        return true;
    }
}
[System.Serializable]
internal sealed class FlagSerializer : ImageFrame2 {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580222616);
    }
    public override bool Process(ExecutionContext context) {
        return TryLoadImage(context, true);
    }
}
internal sealed class RegisteredComponent : LinkTarget {
    internal override void OnAttach() {
        // Registration follows the base attach and unregistration follows the base detach, which
        // keeps the registry matched to whether the component is attached.
        base.OnAttach();
        GetRegistry().Register(this);
    }
    internal override void OnDetach() {
        base.OnDetach();
        GetRegistry().Unregister(this);
    }
    public override string GetElementName() {
        return StringDecoder2.GetString(1580663169);
    }
    public override int GetComponentId() {
        return 78;
    }
}
internal sealed class PendingPromise : ArrayObject {
    private PromiseState state;
    private ScriptValue2 outcome;
    private System.Threading.Tasks.TaskCompletionSource<PendingPromise> completionSource;
    /// <summary>
    /// Reaction lists waiting for settlement. When the promise settles, the matching list is handed
    /// off and replaced, and the other list is cleared.
    /// </summary>
    internal System.Collections.Generic.List<StyleContext> rejectQueue = new System.Collections.Generic.List<StyleContext>();
    internal System.Collections.Generic.List<StyleContext> fulfillQueue = new System.Collections.Generic.List<StyleContext>();
    internal PendingPromise(Context6 context) : base(context) {
        // Each promise gets its own TaskCompletionSource, which Fulfill completes with SetResult
        // and Reject completes with SetCanceled.
        SetCompletionSource(new System.Threading.Tasks.TaskCompletionSource<PendingPromise>());
    }
    internal PromiseState GetState() {
        return state;
    }
    private void SetState(PromiseState value) {
        state = value;
    }
    internal ScriptValue2 GetOutcome() {
        return outcome;
    }
    private void SetOutcome(ScriptValue2 value) {
        outcome = value;
    }
    internal System.Threading.Tasks.TaskCompletionSource<PendingPromise> GetCompletionSource() {
        return completionSource;
    }
    internal void SetCompletionSource(System.Threading.Tasks.TaskCompletionSource<PendingPromise> value) {
        completionSource = value;
    }
    /// <summary>
    /// Both functions share one guard, so whichever is called first settles the promise and every
    /// later call to either returns Undefined. Each call builds a new guard, so separate handler
    /// pairs do not block one another.
    /// </summary>
    internal ItemPair4 CreateHandlers() {
        PendingPromise.ContinuationGuard guard = new PendingPromise.ContinuationGuard();
        guard.owner = this;
        guard.invoked = false;
        CallbackFunction resolve = new CallbackFunction(AppHost, string.Empty, new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(guard.OnResolve), 1, BindingFlags2.Public);
        CallbackFunction reject = new CallbackFunction(AppHost, string.Empty, new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(guard.OnReject), 1, BindingFlags2.Public);
        return new ItemPair4(resolve, reject);
    }
    private ScriptValue2 Resolve(ScriptValue2 thisValue, ScriptValue2[] arguments) {
        ScriptValue2 resolution = MfnArrayExtensions.ElementAt(arguments, 0);
        return Resolve(resolution);
    }
    internal ScriptValue2 Resolve(ScriptValue2 resolution) {
        // Resolving a promise with itself rejects it, using an error built by the configured error
        // factory.
        if ((object)resolution == this) {
            return Reject(AppHost.GetContextState().GetConfig().GetErrorFactory().Create(StringDecoder2.GetString(1579488105)));
        }
        // A value that is not an object fulfills the promise directly.
        if (!(resolution is ArrayObject thenable)) {
            return Fulfill(resolution);
        }
        ScriptValue2 then;
        try {
            // Reading the then property can throw; the record carried by the WrappedException2
            // becomes the rejection reason.
            then = thenable.GetProperty((ScriptValue2)StringDecoder2.GetString(1579488000));
        } catch (WrappedException2 ex) {
            return Reject(ex.GetRecord());
        }
        // When then is not callable, the object itself is the fulfillment value.
        if (!(then is IColorMixer thenFunction)) {
            return Fulfill(resolution);
        }
        ContextState contextState = AppHost.GetContextState();
        // The call to then is deferred to the job queue with the current context state. The
        // promise stays pending until that job runs and calls the handlers, and this call returns
        // Undefined.
        System.Action job = PromiseContinuations.BindInvocation(this, thenable, thenFunction);
        AppHost.Jobs.Enqueue(job, contextState);
        return ScriptValue2.Undefined;
    }
    private ScriptValue2 Reject(ScriptValue2 thisValue, ScriptValue2[] arguments) {
        ScriptValue2 reason = MfnArrayExtensions.ElementAt(arguments, 0);
        return Reject(reason);
    }
    private ScriptValue2 Reject(ScriptValue2 reason) {
        // Settling a promise that is no longer pending throws, so each promise settles at most
        // once.
        if (GetState() != PromiseState.Pending) {
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579488021), null);
        }
        SetSettled(PromiseState.Rejected, reason);
        // The list is swapped out before the reactions run, so a reaction added while settling
        // lands in the fresh list instead of the one being processed.
        System.Collections.Generic.List<StyleContext> reactions = rejectQueue;
        rejectQueue = new System.Collections.Generic.List<StyleContext>();
        fulfillQueue.Clear();
        // A rejection cancels the task rather than faulting it, so code that awaits the task sees
        // a TaskCanceledException, not the rejection reason.
        GetCompletionSource().SetCanceled();
        return PromiseContinuations.SettleAll(AppHost, reactions, reason);
    }
    private ScriptValue2 Fulfill(ScriptValue2 value) {
        if (GetState() != PromiseState.Pending) {
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579488021), null);
        }
        SetSettled(PromiseState.Fulfilled, value);
        System.Collections.Generic.List<StyleContext> reactions = fulfillQueue;
        fulfillQueue = new System.Collections.Generic.List<StyleContext>();
        rejectQueue.Clear();
        // The task's result is the promise itself; the fulfilled value is read through GetOutcome.
        GetCompletionSource().SetResult(this);
        return PromiseContinuations.SettleAll(AppHost, reactions, value);
    }
    private void SetSettled(PromiseState newState, ScriptValue2 value) {
        SetState(newState);
        SetOutcome(value);
    }
    /// <summary>
    /// Holds the invoked flag shared by one resolve and reject pair made by CreateHandlers.
    /// </summary>
    private sealed class ContinuationGuard {
        public bool invoked;
        public PendingPromise owner;
        internal ScriptValue2 OnResolve(ScriptValue2 thisValue, ScriptValue2[] arguments) {
            if (invoked) {
                return ScriptValue2.Undefined;
            }
            invoked = true;
            return owner.Resolve(thisValue, arguments);
        }
        internal ScriptValue2 OnReject(ScriptValue2 thisValue, ScriptValue2[] arguments) {
            if (invoked) {
                return ScriptValue2.Undefined;
            }
            invoked = true;
            return owner.Reject(thisValue, arguments);
        }
    }
}
/// <summary>
/// As a struct it is copied on assignment, so calling a setter on a copy leaves the original
/// unchanged. The payload array is still shared between copies because arrays are reference types.
/// </summary>
internal struct KeyMaterial {
    private string label;
    private string tag;
    private byte[] payload;
    internal string GetLabel() {
        return label;
    }
    internal void SetLabel(string value) {
        label = value;
    }
    internal string GetTag() {
        return tag;
    }
    internal void SetTag(string value) {
        tag = value;
    }
    internal byte[] GetPayload() {
        return payload;
    }
    internal void SetPayload(byte[] value) {
        payload = value;
    }
}
internal sealed class UserRegistration {
    private string email;
    private System.DateTime registrationDate;
    public string Email {
        get {
            return email;
        }
        set {
            email = value;
        }
    }
    public System.DateTime RegistrationDate {
        get {
            return registrationDate;
        }
        set {
            registrationDate = value;
        }
    }
}
internal sealed class IndexedItem5 : ScriptException2 {
    public int Ordinal;
    public IndexedItem5(int ordinal, IRowCounter counter) : base(counter) {
        Ordinal = ordinal;
    }
}
internal sealed class BrushConverter2 {
    /// <summary>
    /// The three brush kinds are checked in order, and any other brush throws NotSupportedException
    /// with the type name in its message.
    /// </summary>
    internal static ScaledSource ToTextureBrush(System.Drawing.Brush brush) {
        if (brush is System.Drawing.SolidBrush) {
            ColorValue9 color = ColorMapper.ConvertColor(((System.Drawing.SolidBrush)brush).Color);
            return new SolidFillBrush(color);
        }
        if (brush is System.Drawing.TextureBrush) {
            System.Drawing.TextureBrush texture = (System.Drawing.TextureBrush)brush;
            // The texture is re-encoded as JPEG bytes. The cast to Bitmap throws
            // InvalidCastException if the brush holds a non-bitmap image such as a metafile.
            byte[] imageData = BitmapEncoder.EncodeToBytes((System.Drawing.Bitmap)texture.Image, System.Drawing.Imaging.ImageFormat.Jpeg);
            ImageFill2 fill = new ImageFill2(imageData, texture.WrapMode);
            if (texture.Transform != null) {
                // The scale entries, elements 0 and 3, are made non-negative, while shear and
                // translation are kept. For example, a scale of -2 becomes 2, which drops a mirror
                // flip.
                fill.SetTransform(new TransformMatrix4(System.Math.Abs(texture.Transform.Elements[0]), texture.Transform.Elements[1], texture.Transform.Elements[2], System.Math.Abs(texture.Transform.Elements[3]), texture.Transform.Elements[4], texture.Transform.Elements[5]));
            }
            return fill;
        }
        if (brush is System.Drawing.Drawing2D.LinearGradientBrush) {
            System.Drawing.Drawing2D.LinearGradientBrush gradient = (System.Drawing.Drawing2D.LinearGradientBrush)brush;
            // Only the rectangle and the two end colors are carried over; the brush's blend, angle
            // and transform are not passed on.
            return new LinearGradientSource(gradient.Rectangle, ColorMapper.ConvertColor(gradient.LinearColors[0]), ColorMapper.ConvertColor(gradient.LinearColors[1]));
        }
        throw new System.NotSupportedException(brush.GetType().Name + StringDecoder2.GetString(1580208166));
    }
}
internal sealed class FolderResolver : TreeNodeBase, IFilterSettings {
    private string masterName;
    private GlyphTable2 master;
    /// <summary>
    /// Moves between StateReady and StateDone: TakeNext sets it to done, and ResetRepeats or
    /// TryRewind set it back to ready.
    /// </summary>
    private int iterationState;
    public FolderResolver(Node10 node) : base(node) {
        iterationState = StateReady;
    }
    private static int StateReady = 0;
    private static int StateDone = 1;
    public override void ReadIdentity(ParseContext context) {
        // An empty master name is reported as an error but still stored, so Apply will later look
        // up that empty name.
        masterName = context.GetAttribute(PropertyId.PR_MASTER_REFERENCE).GetValue();
        if (string.IsNullOrEmpty(masterName)) {
            ReportError(StringDecoder2.GetString(1580716958));
        }
    }
    internal override void RegisterIdentity() {
        ((ResourceResolver5)ServiceLocator).AddCandidate(this);
    }
    internal override void OnEvent(IViewportInfo viewport, string name, string value) {
        // Only the one named event is passed on; every other name is ignored.
        if (StringDecoder2.GetString(1580666737).Equals(name)) {
            AcceptAttribute(viewport, name, value);
        }
    }
    /// <summary>
    /// Returns master once per cycle whatever the four flags are, and null on later calls until the
    /// state is reset. The value returned may itself be null if Apply has not run or its lookup
    /// failed.
    /// </summary>
    public GlyphTable2 TakeNext(bool first, bool second, bool third, bool fourth) {
        if (iterationState == StateReady) {
            iterationState = StateDone;
            return master;
        }
        return null;
    }
    public void ResetRepeats() {
        iterationState = StateReady;
    }
    /// <summary>
    /// Returns false when nothing has been taken since the last reset; otherwise it resets the
    /// cycle and returns true.
    /// </summary>
    public bool TryRewind() {
        if (iterationState == StateReady) {
            return false;
        }
        iterationState = StateReady;
        return true;
    }
    public bool HasFirstMarker() {
        return false;
    }
    public bool HasSecondMarker() {
        return false;
    }
    public override string GetElementName() {
        return StringDecoder2.GetString(1580717053);
    }
    public override int GetFolderId() {
        return 69;
    }
    /// <summary>
    /// Must run before TakeNext can return a master. A name that is not found is reported together
    /// with the node's location, and master stays null.
    /// </summary>
    public void Apply(ResourceRegistry3 registry) {
        master = registry.FindItem(masterName);
        if (master == null) {
            ServiceLocator3.ResolveService(GetOwnerDocument().GetServices()).ReportMissingReference(this, ServiceLocator.GetName(), masterName, GetLocation());
        }
    }
    /// <summary>
    /// Skips ScriptElement nodes and returns true at the first node whose namespace prefix equals
    /// the value of the master's entry 58. It returns false when master is null or nothing matches.
    /// </summary>
    public bool CheckAlternatives(System.Collections.Generic.Dictionary<string, TreeNodeBase> nodes) {
        foreach (TreeNodeBase node in nodes.Values) {
            if (node is ScriptElement) {
                continue;
            }
            if (master != null && master.FindEntry(58).GetValue().Equals(((NamespaceRule)node).GetNamespacePrefix())) {
                return true;
            }
        }
        return false;
    }
    public bool IsUnlimited() {
        return false;
    }
    public bool AllowsEmpty() {
        return true;
    }
}
internal sealed class GlyphLayout3 : TextLayout4 {
    internal char[] characters;
    internal int[] glyphCodes;
    internal int[] advanceMap;
    /// <summary>
    /// The origin, current point and metrics are all set before the empty check, so null or empty
    /// text still updates this state and returns an empty list.
    /// </summary>
    public System.Collections.Generic.IList<TextBlockBuilder2> LayoutText(char[] text, float x, float y, TextRun2 run) {
        characters = text;
        System.Collections.Generic.IList<TextBlockBuilder2> blocks = new System.Collections.Generic.List<TextBlockBuilder2>();
        Origin = new System.Drawing.PointF(x, y);
        CurrentPoint = new System.Drawing.PointF(Origin.X, Origin.Y);
        SetMetrics(run);
        if (text == null || text.Length == 0) {
            return blocks;
        }
        EmitChars(text, blocks);
        return blocks;
    }
    /// <summary>
    /// Uses the same setup as LayoutText, but for one character, and returns the single builder
    /// that EmitChar produces.
    /// </summary>
    public TextBlockBuilder2 LayoutChar(char character, float x, float y, TextRun2 run) {
        Origin = new System.Drawing.PointF(x, y);
        CurrentPoint = new System.Drawing.PointF(Origin.X, Origin.Y);
        SetMetrics(run);
        return EmitChar(character);
    }
    public override void SetMetrics(TextRun2 run) {
        Metrics = run;
    }
}
internal sealed class SecureXmlDocument : System.Xml.XmlDocument {
    public SecureXmlDocument() {
        // With no resolver, the document does not fetch external resources such as DTDs or
        // external entities while it loads.
        base.XmlResolver = null;
    }
}
