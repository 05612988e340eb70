/// <summary>
/// Holds several small, unrelated pieces: parser and stack-operation classes that report a kind
/// name and act on an execution context's stack, a singly linked key-value map, a base class that
/// builds seven helper objects on first request, a renderer that writes paint and image drawing
/// commands through a content writer, and a DOM element wrapper whose width setter stores an
/// attribute. PrefixMatchSetting accepts any text that starts with its key and registers itself
/// under that same key.
/// </summary>
internal sealed class PrefixMatchSetting : LocalizedParser {
    public override bool CanParse(string text) {
        return text.StartsWith(StringDecoder2.GetString(1579506328));
    }

    internal override void Register(System.Collections.Generic.Dictionary<string, LocalizedParser> parsers) {
        // Dictionary.Add throws ArgumentException if the key is already present, so registering
        // this parser twice into one dictionary fails.
        parsers.Add(StringDecoder2.GetString(1579506328), this);
    }
}

[System.Serializable]
internal sealed class TypeDispatchWriter : ArrayOperationBase {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580726757);
    }

    /// <summary>
    /// The types are tested in a fixed order: array, config table, text segment, string literal.
    /// The first match is read through its Peek call, and its size, count or length is pushed.
    /// </summary>
    public override bool Process(ExecutionContext context) {
        bool isArray = context.IsTopOfType(typeof(ArrayNode));
        if (isArray) {
            ArrayNode array = context.PeekAnb();
            context.Push(array.Count());
        } else {
            bool isTable = context.IsTopOfType(typeof(ConfigTable));
            if (isTable) {
                ConfigTable table = context.PeekConfigTable();
                context.Push(table.EntryCount());
            } else {
                bool isSegment = context.IsTopOfType(typeof(TextSegment2));
                if (isSegment) {
                    TextSegment2 segment = context.PeekAbei();
                    context.Push(segment.Size());
                } else {
                    bool isLiteral = context.IsTopOfType(typeof(StringLiteral));
                    if (isLiteral) {
                        StringLiteral literal = context.PeekIxt();
                        context.Push(literal.GetLength());
                    } else {
                        // A value of any other type gets no size; the error handler is sent
                        // instead.
                        ProtocolMessage.SendError(context, new NameOnlyHandler());
                    }
                }
            }
        }

        // Returns true on every path, including after an error is sent, so a caller can't detect
        // failure from this result.
        return true;
    }
}

[System.Serializable]
internal sealed class ExecuteAction : ComponentRegistry6 {
    public override string GetKindName() {
        return StringDecoder2.GetString(1581230209);
    }

    public override bool Process(ExecutionContext context) {
        // Empties the whole stack in one step and reports success.
        context.ClearStack();
        return true;
    }
}

[System.Serializable]
internal sealed class ExecuteDefaultAction : NodeRegistry {
    public override string GetKindName() {
        return StringDecoder2.GetString(1581228247);
    }

    public override bool Process(ExecutionContext context) {
        // Pushes the current time as milliseconds since the Unix epoch.
        context.Push(NodeRegistry.UnixTimeMillis());
        return true;
    }
}

/// <summary>
/// Key-value map stored as a singly linked list in insertion order. Every lookup walks from the
/// head and compares keys with ==, so cost grows linearly with count. The constructor needs a first
/// entry, so a new map never starts empty; only Clear and Remove can empty it.
/// </summary>
internal sealed class LinkedMap<TValue> : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<CachedString, TValue>>, System.Collections.IEnumerable {
    private LinkedMap<TValue>.Node head;
    private int count;
    /// <summary>
    /// When false, the indexer setter and TryAdd skip key comparison and always append, so
    /// duplicate keys can be stored. TryGetValue, Update, ContainsKey and Remove always compare, so
    /// they act on the first node with that key.
    /// </summary>
    private bool checkKeys;
    public LinkedMap(CachedString key, TValue value, bool checkKeys) {
        this.checkKeys = checkKeys;
        LinkedMap<TValue>.Node node = new LinkedMap<TValue>.Node();
        node.Key = key;
        node.Value = value;
        head = node;
        count = 1;
    }

    internal TValue this[CachedString key] {
        // A missing key yields default(TValue) with no exception, so a stored default value looks
        // the same as an absent key.
        get {
            TValue value;
            TryGetValue(key, out value);
            return value;
        }
        // Example: with checkKeys false, setting map[k] twice leaves two nodes for k, and the
        // getter returns the first value.
        set {
            LinkedMap<TValue>.Node previous = null;
            bool check = checkKeys;
            LinkedMap<TValue>.Node node = head;
            for (; node != null; node = node.Next) {
                CachedString nodeKey = node.Key;
                if (check && nodeKey == key) {
                    break;
                }
                previous = node;
            }

            if (node != null) {
                node.Value = value;
                return;
            }

            // After a full walk, previous is the tail. If the list is empty, previous is null and
            // AppendNode makes the new node the head.
            AppendNode(key, value, previous);
        }
    }

    public bool TryGetValue(CachedString key, out TValue value) {
        for (LinkedMap<TValue>.Node node = head; node != null; node = node.Next) {
            if (node.Key == key) {
                value = node.Value;
                return true;
            }
        }

        value = default(TValue);
        return false;
    }

    /// <summary>
    /// For a missing key, the updater receives default(TValue) and its result is appended. Example:
    /// a counting updater (v, s) =&gt; v + s with state 1 stores 1 on the first call and 2 on the
    /// next.
    /// </summary>
    public void Update<TState>(CachedString key, System.Func<TValue, TState, TValue> updater, TState state) {
        LinkedMap<TValue>.Node previous = null;
        for (LinkedMap<TValue>.Node node = head; node != null; node = node.Next) {
            if (node.Key == key) {
                node.Value = updater.Invoke(node.Value, state);
                return;
            }
            previous = node;
        }

        AppendNode(key, updater.Invoke(default(TValue), state), previous);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal int GetCount() {
        return count;
    }

    /// <summary>
    /// A duplicate, when checkKeys is on, returns false if ignoreDuplicate is set. Otherwise
    /// ThrowHelper2.ThrowArgument is called.
    /// </summary>
    public bool TryAdd(CachedString key, TValue value, bool ignoreDuplicate) {
        LinkedMap<TValue>.Node previous = null;
        bool check = checkKeys;
        for (LinkedMap<TValue>.Node node = head; node != null; node = node.Next) {
            CachedString nodeKey = node.Key;
            if (check && nodeKey == key) {
                if (ignoreDuplicate) {
                    return false;
                }
                ThrowHelper2.ThrowArgument(null);
            }
            previous = node;
        }

        AppendNode(key, value, previous);
        return true;
    }

    /// <summary>
    /// The caller must pass the current tail as previous, or null when the list is empty. A
    /// non-tail previous would cut off every node after it.
    /// </summary>
    private void AppendNode(CachedString key, TValue value, LinkedMap<TValue>.Node previous) {
        LinkedMap<TValue>.Node created = new LinkedMap<TValue>.Node();
        created.Key = key;
        created.Value = value;
        LinkedMap<TValue>.Node node = created;
        if (head == null) {
            head = node;
        }
        else {
            previous.Next = node;
        }
        count++;
    }

    /// <summary>
    /// Drops the whole chain by releasing the head. The checkKeys setting is kept.
    /// </summary>
    public void Clear() {
        count = 0;
        head = null;
    }

    public bool ContainsKey(CachedString key) {
        for (LinkedMap<TValue>.Node node = head; node != null; node = node.Next) {
            if (node.Key == key)
                return true;
        }
        return false;
    }

    internal void SetCheckKeys(bool value) {
        checkKeys = value;
    }

    /// <summary>
    /// Returns the struct enumerator directly. The interface GetEnumerator methods return the same
    /// struct boxed.
    /// </summary>
    public LinkedMap<TValue>.Enumerator2 GetPairEnumerator() {
        return new LinkedMap<TValue>.Enumerator2(this);
    }

    System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<CachedString, TValue>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<CachedString, TValue>>.GetEnumerator() {
        return new LinkedMap<TValue>.Enumerator2(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return new LinkedMap<TValue>.Enumerator2(this);
    }

    /// <summary>
    /// Only the first node with the key is removed. With duplicates, later ones stay reachable.
    /// </summary>
    public bool Remove(CachedString key) {
        LinkedMap<TValue>.Node previous = null;
        LinkedMap<TValue>.Node node = head;
        while (node != null) {
            if (node.Key == key)
                break;
            previous = node;
            node = node.Next;
        }

        if (node == null)
            return false;

        // Reference comparison decides whether the head itself is removed, since head has no
        // predecessor to relink.
        if ((object)node == (object)head)
            head = node.Next;
        else
            previous.Next = node.Next;

        count--;
        return true;
    }

    /// <summary>
    /// Walks the live list through its Next links, with no version check. Nodes appended during
    /// enumeration are still visited if they come after the current one.
    /// </summary>
    internal struct Enumerator2 : System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<CachedString, TValue>>, System.Collections.IEnumerator, System.IDisposable {
        private readonly LinkedMap<TValue> map;
        private LinkedMap<TValue>.Node current;
        private bool beforeStart;

        public Enumerator2(LinkedMap<TValue> map) {
            this.map = map;
            beforeStart = true;
            current = null;
        }

        public System.Collections.Generic.KeyValuePair<CachedString, TValue> Current {
            get {
                // Only valid after MoveNext has returned true. Before that, or after the end,
                // current is null and reading it throws.
                return new System.Collections.Generic.KeyValuePair<CachedString, TValue>(current.Key, current.Value);
            }
        }

        /// <summary>
        /// The first call loads the head. Once current becomes null, later calls keep returning
        /// false until Reset.
        /// </summary>
        public bool MoveNext() {
            if (beforeStart) {
                current = map.head;
                beforeStart = false;
            }
            else if (current != null)
                current = current.Next;

            return current != null;
        }

        void System.Collections.IEnumerator.Reset() {
            beforeStart = true;
            current = null;
        }

        public void Dispose() {}

        /// <summary>
        /// The non-generic Current returns the same KeyValuePair as the generic Current, boxed.
        /// </summary>
        object System.Collections.IEnumerator.Current {
            get {
                return Current;
            }
        }
    }

    internal sealed class Node {
        public CachedString Key;
        public TValue Value;
        public LinkedMap<TValue>.Node Next;
    }
}

/// <summary>
/// Each getter builds its helper on first call, passing this base as the owner, and caches it.
/// Every later call returns that same instance.
/// </summary>
internal abstract class LazyHelperBase : ResourceFactory3 {
    private DualValueHolder dualValueHolder;
    private ProcessingPipeline processingPipeline;
    private ResourceHelper resourceHelper;
    private IndexedBufferOwner indexedBufferOwner;
    private ValueStore valueStore;
    private ChannelState channelState;
    private DualHandleHolder dualHandleHolder;
    public DualValueHolder GetFirstHelper() {
        DualValueHolder helper = dualValueHolder;
        if (helper == null) {
            helper = new DualValueHolder(this);
            dualValueHolder = helper;
        }
        return helper;
    }

    public ProcessingPipeline GetSecondHelper() {
        ProcessingPipeline helper = processingPipeline;
        if (helper == null) {
            helper = new ProcessingPipeline(this);
            processingPipeline = helper;
        }
        return helper;
    }

    public ResourceHelper GetThirdHelper() {
        ResourceHelper helper = resourceHelper;
        if (helper == null) {
            helper = new ResourceHelper(this);
            resourceHelper = helper;
        }
        return helper;
    }

    public IndexedBufferOwner GetFourthHelper() {
        IndexedBufferOwner helper = indexedBufferOwner;
        if (helper == null) {
            helper = new IndexedBufferOwner(this);
            indexedBufferOwner = helper;
        }
        return helper;
    }

    public ValueStore GetFifthHelper() {
        ValueStore helper = valueStore;
        if (helper == null) {
            helper = new ValueStore(this);
            valueStore = helper;
        }
        return helper;
    }

    public ChannelState GetSixthHelper() {
        ChannelState helper = channelState;
        if (helper == null) {
            helper = new ChannelState(this);
            channelState = helper;
        }
        return helper;
    }

    public DualHandleHolder GetSeventhHelper() {
        DualHandleHolder helper = dualHandleHolder;
        if (helper == null) {
            helper = new DualHandleHolder(this);
            dualHandleHolder = helper;
        }
        return helper;
    }
}

/// <summary>
/// Writes fill or stroke paints and images into a content stream. Resources supplies brush and
/// image objects with labels, and context supplies state and options.
/// </summary>
internal sealed class ElementRenderer3 {
    private readonly RenderContext4 context;
    private readonly ContentStreamWriter4 writer;
    private readonly ResourceManager2 resources;
    internal ElementRenderer3(RenderContext4 context, ResourceManager2 resources, ContentStreamWriter4 writer) {
        this.context = context;
        this.resources = resources;
        this.writer = writer;
    }

    /// <summary>
    /// Solid paints only set a color. Every other paint type resolves a brush, resets the graphics
    /// state, sets the color space, and writes one line naming the brush label, with a
    /// fill-or-stroke string chosen by fill.
    /// </summary>
    internal void DrawElement(IPaint paint, bool fill) {
        if (paint.Type == PaintType.Solid) {
            // A solid paint is assumed to also implement IColorProvider; the cast throws
            // otherwise.
            ApplySolidColor((IColorProvider)paint, fill);
            return;
        }

        BrushBase brush = resources.GetOrCreateFont(paint);
        context.GetEnvironment().GetState().Reset();
        context.GetEnvironment().SetColorSpace(Edition.GetUnlicensed(), fill);
        writer.WriteTextLine(StringDecoder2.GetString(1580246516), brush.GetLabel(), fill ? StringDecoder2.GetString(1580246405) : StringDecoder2.GetString(1580652964));
    }

    private void ApplySolidColor(IColorProvider provider, bool fill) {
        System.Drawing.Color color = provider.FillColor();
        // When the context is enabled, translucent colors are blended with opaque white, so any
        // color with alpha below 255 is passed to the blend before being written.
        if (context.IsEnabled()) {
            if (provider.FillColor().A < 255)
                color = ColorBlender5.Blend(color, System.Drawing.Color.FromArgb(255, 255, 255, 255));
        }

        context.GetEnvironment().SetColor(color, fill);
    }

    /// <summary>
    /// The matrix scales the unit square to bounds. When flip is set, height is negated and the
    /// origin moves to the bottom edge. Example: bounds (10, 20, 100, 50) gives (100, 0, 0, 50, 10,
    /// 20) unflipped and (100, 0, 0, -50, 10, 70) flipped.
    /// </summary>
    internal void DrawImage(byte[] data, System.Drawing.RectangleF bounds, bool flip) {
        IPathBuilder4 matrix;
        if (flip) {
            matrix = ((IGraphicsFactory)context.GetOptions()).SetMatrix(bounds.Width, 0f, 0f, -bounds.Height, bounds.X, bounds.Y + bounds.Height);
        }
        else {
            matrix = ((IGraphicsFactory)context.GetOptions()).SetMatrix(bounds.Width, 0f, 0f, bounds.Height, bounds.X, bounds.Y);
        }

        // The matrix is written before the image line, so the image reference that follows is
        // drawn in the transformed space.
        writer.WriteResource(matrix, StringDecoder2.GetString(1580723026));
        ImageEncoder2 image = resources.GetOrCreateImage(data);
        writer.WriteTextLine(StringDecoder2.GetString(1580246431), image.GetLabel());
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLPreElement")]
[Scope(ElementKind.Html)]
internal sealed class Frame : DomElement {
    [Tag("width")]
    public int Width {
        set {
            // Stores the value under the catalog's Width key. No getter exists, so reading Width
            // from code doesn't compile.
            SetAttribute(Config2.CatalogKeys.Width, value);
        }
    }
}
