/// <summary>
/// Gathers several small document-processing helpers. BatchingHandler queues non-marker records
/// while it is collecting, and when a supported marker arrives it replays them inside one path and
/// passes the resulting group to its parent handler. IdentifierPattern is a function-declaration
/// node whose WithChanges returns the same instance when nothing differs. Atom interns strings so
/// that equal text yields one instance and reference comparison is enough. MeasuredItem splits text
/// into one item per character and caches each measurement. The other types list keyword aliases,
/// shift hue by an angle, map bidi option names and ordinals to fixed instances, and compare two
/// styled objects property by property.
/// </summary>
internal sealed class BatchingHandler : ShapeStyle2
{
    /// <summary>
    /// True from construction until the first supported marker is seen; while it is true,
    /// non-marker records are queued instead of being handled.
    /// </summary>
    private bool collecting;

    /// <summary>
    /// Filled by OnPathEnded; FlushPending returns whatever this holds after it calls EndPath.
    /// </summary>
    private GroupElement2 group;

    /// <summary>
    /// Records queued before the first supported marker, kept in arrival order for replay.
    /// </summary>
    private RecordList pending;

    public BatchingHandler() : base(ShapeStyle2.Current())
    {
        this.collecting = true;
        this.pending = new RecordList();
    }

    /// <summary>
    /// Returns true only for a non-marker record taken into the queue; markers always return false.
    /// Once collecting is off, non-marker records also return false, so they are handled normally.
    /// </summary>
    public override bool ShouldSkip(NameBase3 a)
    {
        bool b = false;
        if (!(a is MarkerNode2)) {
            if (this.collecting) {
                this.pending.Add(a);
                b = true;
            }
        } else if (this.IsSupported()) {
            // Clearing the flag before the flush means any record arriving afterwards is no longer
            // queued.
            this.collecting = false;
            this.GetParent().Record(this.FlushPending(this.pending));
            this.pending = new RecordList();
        }
        return b;
    }

    protected override void OnPathEnded()
    {
        // Captures the drawable at the moment the path closes so that FlushPending can return it.
        this.group = this.BuildDrawable();
    }

    /// <summary>
    /// Path elements get paint applied before the base class records them; every other element
    /// reaches base.Record unchanged.
    /// </summary>
    public override void Record(Element4 a)
    {
        PathElement b = a as PathElement;
        if (b != null) {
            this.ApplyPaint(b);
        }
        base.Record(a);
    }

    /// <summary>
    /// Replays the queued records between StartPath and EndPath. Records with no operation, or
    /// whose operation cannot execute, are skipped silently. For example, with three records where
    /// one resolves to null, at most two operations run and the group built at EndPath is returned.
    /// </summary>
    public GroupElement2 FlushPending(RecordList a)
    {
        this.StartPath();
        foreach (NameBase3 item in a) {
            GuardedOperation operation = ItemResolver.Resolve(item);
            if (operation == null) {
                continue;
            }
            if (operation.CanExecute()) {
                operation.Run();
            }
        }
        this.EndPath();
        return this.group;
    }
}

/// <summary>
/// Function-declaration node holding a cache source, a list of entries, a return-type block and
/// three flags that are fixed at construction.
/// </summary>
internal sealed class IdentifierPattern : DeclarationNode3, IEnvironment2
{
    private NodeList<Expression4> entries;

    private ExpressionSource cache;

    private BlockStatementNode returnType;

    private bool ready;

    private bool active;

    private bool valid;

    /// <summary>
    /// The node kind is always FunctionDeclaration. A null entry list is replaced by an empty one,
    /// so GetEntries never returns null.
    /// </summary>
    public IdentifierPattern(ExpressionSource a, NodeList<Expression4> b, BlockStatementNode c, bool d, bool e, bool f) : base(NodeKind2.FunctionDeclaration)
    {
        this.SetCache(a);
        this.SetEntries(b);
        this.SetReturnType(c);
        this.SetReady(d);
        this.SetActive(e);
        this.SetValid(f);
    }

    private void SetEntries(NodeList<Expression4> a)
    {
        if (a == null) {
            this.entries = new NodeList<Expression4>();
        } else {
            this.entries = a;
        }
    }

    public ExpressionSource GetCache()
    {
        return this.cache;
    }

    private void SetCache(ExpressionSource a)
    {
        this.cache = a;
    }

    public NodeList<Expression4> GetEntries()
    {
        return this.entries;
    }

    internal BlockStatementNode GetReturnType()
    {
        return this.returnType;
    }

    private void SetReturnType(BlockStatementNode a)
    {
        this.returnType = a;
    }

    /// <summary>
    /// Through the interface, the return-type block serves as the context.
    /// </summary>
    Declarator IEnvironment2.GetContext()
    {
        return this.GetReturnType();
    }

    public bool IsReady()
    {
        return this.ready;
    }

    private void SetReady(bool a)
    {
        this.ready = a;
    }

    /// <summary>
    /// Through this interface the node always reports itself as not enabled, whatever the ready,
    /// active and valid flags hold.
    /// </summary>
    bool IEnvironment2.IsEnabled()
    {
        return false;
    }

    public bool IsActive()
    {
        return this.active;
    }

    private void SetActive(bool a)
    {
        this.active = a;
    }

    public bool IsValid()
    {
        return this.valid;
    }

    private void SetValid(bool a)
    {
        this.valid = a;
    }

    /// <summary>
    /// New nodes keep this node's three flags; only the children can differ.
    /// </summary>
    private IdentifierPattern CreateCopy(ExpressionSource a, NodeList<Expression4> b, BlockStatementNode c)
    {
        return new IdentifierPattern(a, b, c, this.IsReady(), this.IsActive(), this.IsValid());
    }

    /// <summary>
    /// Passes the three children to the enumerator in a fixed order: cache, then entries, then
    /// return type.
    /// </summary>
    internal override Expression4 Evaluate(ref NodeSequence.NodeEnumerator a)
    {
        return a.TakeNonNullListThen<Expression4>(this.GetCache(), this.GetEntries(), this.GetReturnType());
    }

    protected internal override object Accept(IVisitor2 a)
    {
        return a.VisitIdentifierPattern(this);
    }

    /// <summary>
    /// The cache and the return type are compared by reference, the entries by content. The node
    /// returns itself only when all three match. For example, a different list instance with equal
    /// contents, together with the same cache and return type, still returns this. When the cache
    /// matches, ContentEquals is called on b, so b must be non-null on that path.
    /// </summary>
    public IdentifierPattern WithChanges(ExpressionSource a, NodeList<Expression4> b, BlockStatementNode c)
    {
        if (a != this.GetCache()) {
            return this.CreateCopy(a, b, c);
        }
        if (!b.ContentEquals(this.GetEntries())) {
            return this.CreateCopy(a, b, c);
        }
        if (c == this.GetReturnType()) {
            return this;
        }
        return this.CreateCopy(a, b, c);
    }
}

/// <summary>
/// Configuration element whose name and aliases come from the string table. One of its aliases is
/// the EmbeddedImage type name.
/// </summary>
internal sealed class KeywordSet2 : BaseElement2
{
    /// <summary>
    /// Builds a new instance through the default constructor rather than copying this one.
    /// </summary>
    internal override ConfigNode2 Clone()
    {
        return new KeywordSet2();
    }

    internal static string DefaultName()
    {
        return StringTable5.Lookup(-844307292);
    }

    internal override string GetElementName()
    {
        return KeywordSet2.DefaultName();
    }

    /// <summary>
    /// A new array is built on each call, so a caller that changes it does not affect other
    /// callers.
    /// </summary>
    internal override string[] GetAliases()
    {
        return new string[]
        {
            StringTable5.Lookup(-845027075),
            StringTable5.Lookup(-844710302),
            StringTable5.Lookup(-845004152),
            StringTable5.Lookup(-845016507),
            StringTable5.Lookup(-844425042),
            StringTable5.Lookup(-844705360),
            EmbeddedImage.GetTypeName(),
            StringTable5.Lookup(-844912100),
            StringTable5.Lookup(-844711529),
            StringTable5.Lookup(-844942965)
        };
    }

    /// <summary>
    /// Reads the first argument as a string. An empty argument list gives an empty string rather
    /// than null.
    /// </summary>
    internal string GetFirstValue()
    {
        if (this.GetArguments().GetCount() == 0) {
            return string.Empty;
        }
        return ValueReader2.ReadString((ConfigNode2)this.GetArguments().GetItems()[0]);
    }

    /// <summary>
    /// Returns null either when there are no arguments or when the first item is not a ConfigNode2.
    /// </summary>
    internal ConfigNode2 GetFirstValueNode()
    {
        if (this.GetArguments().GetCount() == 0) {
            return null;
        }
        return this.GetArguments().GetItems()[0] as ConfigNode2;
    }
}

/// <summary>
/// Holds two annotation lists, a stack-like list of scopes, and the layout it was built from.
/// </summary>
internal sealed class CompositeNode2 : AnnotationBase2
{
    private readonly System.Collections.Generic.List<Annotation2> primaryNodes;

    private readonly System.Collections.Generic.List<ChildNode3> scopes;

    private readonly System.Collections.Generic.List<Annotation2> secondaryNodes;

    public readonly TextLayoutBase2 source;

    public CompositeNode2(TextLayoutBase2 a)
    {
        this.primaryNodes = new System.Collections.Generic.List<Annotation2>();
        this.scopes = new System.Collections.Generic.List<ChildNode3>();
        this.secondaryNodes = new System.Collections.Generic.List<Annotation2>();
        this.source = a;
    }

    public System.Collections.Generic.List<Annotation2> GetPrimaryNodes()
    {
        return this.primaryNodes;
    }

    public System.Collections.Generic.List<ChildNode3> GetScopes()
    {
        return this.scopes;
    }

    public System.Collections.Generic.List<Annotation2> GetSecondaryNodes()
    {
        return this.secondaryNodes;
    }

    /// <summary>
    /// True only when the source layout is a PageInfo3; FunctionSource then returns it, otherwise
    /// null.
    /// </summary>
    public override bool HasFunctionSource()
    {
        return this.source is PageInfo3;
    }

    public override PageInfo3 FunctionSource()
    {
        return this.source as PageInfo3;
    }

    public void AddPrimary(Annotation2 a)
    {
        this.primaryNodes.Add(a);
    }

    /// <summary>
    /// A new scope is attached under the most recent node: the last child of the newest scope, or
    /// that scope's own parent when it has no children. For example, if the newest scope has
    /// children c1 and c2, the new scope's parent is c2. The very first scope gets no parent.
    /// </summary>
    public ChildNode3 PushScope(int a)
    {
        ChildNode3 b = new ChildNode3(a, this);
        if (this.scopes.Count != 0) {
            ChildNode3 last = this.scopes[this.scopes.Count - 1];
            ILinkedNode parent = last.GetChildren().Count > 0 ? last.GetChildren()[last.GetChildren().Count - 1] : last.GetParent();
            b.SetParent(parent);
        }
        this.scopes.Add(b);
        return b;
    }

    public void AddSecondary(Annotation2 a)
    {
        this.secondaryNodes.Add(a);
    }
}

/// <summary>
/// Interned name. Every distinct normalized text maps to a single instance, so equality is by
/// reference.
/// </summary>
internal sealed class Atom : System.IEquatable<Atom>
{
    /// <summary>
    /// Filled once by the static constructor from the default keyword list and only read
    /// afterwards.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, Atom> predefined = new System.Collections.Generic.Dictionary<string, Atom>();

    /// <summary>
    /// Atoms created on demand for texts that are not predefined. Additions happen under syncRoot.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, Atom> custom = new System.Collections.Generic.Dictionary<string, Atom>();

    private static readonly object syncRoot = new object();

    private string text;

    private bool isPredefined;

    private Atom(string a)
    {
        this.SetText(a);
    }

    /// <summary>
    /// Repeated keywords resolve to the same atom through GetOrAddPredefined, so duplicates in the
    /// list cannot make Add throw.
    /// </summary>
    static Atom()
    {
        foreach (string a in AttributeNames.Defaults.Keywords.All) {
            Atom.GetOrAddPredefined(a).SetPredefined(true);
        }
    }

    internal string GetText()
    {
        return this.text;
    }

    private void SetText(string a)
    {
        this.text = a;
    }

    internal bool IsPredefined()
    {
        return this.isPredefined;
    }

    private void SetPredefined(bool a)
    {
        this.isPredefined = a;
    }

    private static Atom GetOrAddPredefined(string a)
    {
        if (Atom.predefined.ContainsKey(a)) {
            return Atom.predefined[a];
        }
        Atom b = new Atom(a);
        Atom.predefined.Add(b.GetText(), b);
        return b;
    }

    /// <summary>
    /// Tries an exact predefined match first, then the trimmed lower-case form, then the custom
    /// table. For example, " Bold " becomes "bold" before the second lookup. A null text is
    /// rejected by the guard.
    /// </summary>
    internal static Atom FromString(string a)
    {
        ArgumentGuard.ThrowIfNull(a, StringTable5.Lookup(-845063638));
        if (Atom.predefined.ContainsKey(a)) {
            return Atom.predefined[a];
        }
        a = a.Trim().ToLowerInvariant();
        if (Atom.predefined.ContainsKey(a)) {
            return Atom.predefined[a];
        }
        lock (Atom.syncRoot) {
            // The check and the read both happen under the lock, so two callers racing on
            // the same new text do not both call Add, which would throw on the duplicate key.
            if (!Atom.custom.ContainsKey(a)) {
                Atom b = new Atom(a);
                Atom.custom.Add(a, b);
                return b;
            }
            return Atom.custom[a];
        }
    }

    public static implicit operator string(Atom a)
    {
        return a.GetText();
    }

    public static explicit operator Atom(string a)
    {
        return Atom.FromString(a);
    }

    /// <summary>
    /// Reference equality is enough because FromString hands out one instance per normalized text.
    /// </summary>
    public bool Equals(Atom a)
    {
        return object.ReferenceEquals(this, a);
    }

    public override bool Equals(object a)
    {
        return this.Equals(a as Atom);
    }

    /// <summary>
    /// Mixes in the predefined flag. For a text whose hash is h, a predefined atom gives 31*h + 1
    /// and a custom one gives 31*h.
    /// </summary>
    public override int GetHashCode()
    {
        int a = this.GetText().GetHashCode();
        a = 31 * a + ((!this.IsPredefined()) ? 0 : 1);
        return a;
    }

    public override string ToString()
    {
        return this.GetText();
    }
}

internal sealed class OptionItem : IRectMapper
{
    private Angle angle;

    /// <summary>
    /// Keeps the input alpha and takes only the color from the shifted state, so transparency
    /// passes through unchanged.
    /// </summary>
    public override ColorValue6 Apply(ColorValue6 a)
    {
        TransformState b = new TransformState(a);
        b.SetHueShift(this.GetAngle().ToGradians() / 360.0);
        return new ColorValue6(a.GetAlpha(), b.ToColor());
    }

    /// <summary>
    /// The copy shares the angle value with this item.
    /// </summary>
    public override INodeOperation Clone()
    {
        OptionItem a = new OptionItem();
        a.SetAngle(this.GetAngle());
        return a;
    }

    public Angle GetAngle()
    {
        return this.angle;
    }

    public void SetAngle(Angle a)
    {
        this.angle = a;
    }
}

internal sealed class MeasuredItem
{
    private readonly string text;

    private readonly StyledFont font;

    private readonly ColorValue6 color;

    private readonly float emSize;

    /// <summary>
    /// An empty size means the text has not been measured yet.
    /// </summary>
    private System.Drawing.SizeF measuredSize;

    private static System.Drawing.StringFormat stringFormat;

    internal MeasuredItem(string a, StyledFont b, ColorValue6 c, float d)
    {
        this.text = a;
        this.emSize = d;
        this.color = c;
        this.font = b;
    }

    public string GetText()
    {
        return this.text;
    }

    public StyledFont GetFont()
    {
        return this.font;
    }

    public float GetEmSize()
    {
        return this.emSize;
    }

    /// <summary>
    /// Measures on first call and caches the result. A text that measures as empty leaves the cache
    /// empty, so it is measured again on the next call.
    /// </summary>
    public System.Drawing.SizeF Measure()
    {
        if (this.measuredSize.IsEmpty) {
            using (TextMeasurer5 a = new TextMeasurer5(MeasuredItem.GetStringFormat())) {
                System.Drawing.SizeF size = a.MeasureString(this.text, this.font);
                this.measuredSize = size;
            }
        }
        return this.measuredSize;
    }

    public TextElement CreateGlyph()
    {
        // The glyph gets a transparent background, and both its position and its size are empty.
        return new TextElement(this.GetFont(), this.color, ColorValue6.Transparent, System.Drawing.PointF.Empty, this.GetText(), System.Drawing.SizeF.Empty, this.GetEmSize());
    }

    /// <summary>
    /// Builds one item per UTF-16 char with the same font, color and size. For example, "ab" gives
    /// two items, and an empty string gives an empty array. A surrogate pair becomes two separate
    /// items.
    /// </summary>
    public static MeasuredItem[] SplitIntoRuns(string a, StyledFont b, ColorValue6 c, float d)
    {
        MeasuredItem[] array = new MeasuredItem[a.Length];
        for (int i = 0; i < a.Length; i++) {
            array[i] = new MeasuredItem(a[i].ToString(), b, c, d);
        }
        return array;
    }

    /// <summary>
    /// Created once and shared by all items. MeasureTrailingSpaces is added to the typographic
    /// format so that a single space measures with its real width instead of zero.
    /// </summary>
    private static System.Drawing.StringFormat GetStringFormat()
    {
        if (MeasuredItem.stringFormat == null) {
            MeasuredItem.stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            MeasuredItem.stringFormat.FormatFlags = (MeasuredItem.stringFormat.FormatFlags | System.Drawing.StringFormatFlags.MeasureTrailingSpaces);
        }
        return MeasuredItem.stringFormat;
    }
}

internal sealed class KeywordToken22 : ActionBase3
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844724975);
    }

    /// <summary>
    /// Registers this instance through the base RegisterAction.
    /// </summary>
    public override void RegisterSelf()
    {
        RegisterAction(this);
    }

    public override void SetOwner(ChangeArgs a)
    {
        this.Owner = a;
    }
}

internal sealed partial class UnicodeBidiConverter : EnumBase
{
    /// <summary>
    /// Display names indexed by ordinal, parallel to propertyIds and values.
    /// </summary>
    private static string[] names;

    private static PropertyId[] propertyIds;

    public static UnicodeBidiConverter Default;

    public static UnicodeBidiConverter Embedded;

    public static UnicodeBidiConverter Extended;

    private static UnicodeBidiConverter[] values;

    /// <summary>
    /// The three instances are created once here, and values keeps them in ordinal order for both
    /// Parse overloads.
    /// </summary>
    static UnicodeBidiConverter()
    {
        string[] array = new string[3];
        array[0] = StringTable5.Lookup(-844725559);
        array[1] = StringTable5.Lookup(-845019612);
        array[2] = StringTable5.Lookup(-844703021);
        UnicodeBidiConverter.names = array;
        PropertyId[] array2 = new PropertyId[3];
        array2[0] = PropertyId.PR_FLOW_MAP_REFERENCE;
        array2[1] = PropertyId.FO_LAYOUT_MASTER_SET;
        array2[2] = PropertyId.FO_FLOAT;
        UnicodeBidiConverter.propertyIds = array2;
        UnicodeBidiConverter.Default = new UnicodeBidiConverter(0);
        UnicodeBidiConverter.Embedded = new UnicodeBidiConverter(1);
        UnicodeBidiConverter.Extended = new UnicodeBidiConverter(2);
        UnicodeBidiConverter.values = new UnicodeBidiConverter[]
        {
            UnicodeBidiConverter.Default,
            UnicodeBidiConverter.Embedded,
            UnicodeBidiConverter.Extended
        };
    }

    /// <summary>
    /// Matches names without regard to case by lower-casing both sides. An unknown name throws
    /// ArgumentException with the input appended to the message, and a null input fails on ToLower.
    /// </summary>
    public static UnicodeBidiConverter Parse(string a)
    {
        for (int num = 0; num < UnicodeBidiConverter.values.Length; num++) {
            if (UnicodeBidiConverter.values[num].GetName().ToLower() == a.ToLower()) {
                return UnicodeBidiConverter.values[num];
            }
        }
        throw new System.ArgumentException(StringTable5.Lookup(-843824226) + a);
    }

    /// <summary>
    /// Looks up an instance by the ordinal that GetOrdinal reports, and throws ArgumentException
    /// for any ordinal not among the three instances.
    /// </summary>
    public static UnicodeBidiConverter Parse(int a)
    {
        for (int num = 0; num < UnicodeBidiConverter.values.Length; num++) {
            if (UnicodeBidiConverter.values[num].GetOrdinal() == a) {
                return UnicodeBidiConverter.values[num];
            }
        }
        throw new System.ArgumentException(StringTable5.Lookup(-843824226) + a);
    }

    public override string ToString()
    {
        return this.GetName();
    }
}

internal sealed class FlagTests : MemberAccessor
{
    public FlagTests()
    {
        FlagTests.Register(this);
    }

    protected static void Register(FlagTests a)
    {
    }

    /// <summary>
    /// Compares the two objects one property at a time through ValueConverter2 and stops at the
    /// first difference. An integer result is checked first, then a boolean, then one invoked
    /// result and two doubles. Only when all of these agree are the keys of the two color specs
    /// compared.
    /// </summary>
    public static bool AreEquivalent(object a, object b)
    {
        if ((int)ValueConverter2.Invoke(a, StringTable5.Lookup(-844747323), 69051697, true) != (int)ValueConverter2.Invoke(b, StringTable5.Lookup(-844747323), 69051697, true)) {
            return false;
        }
        if (ValueConverter2.ToBoolean(ValueConverter2.Get(a, StringTable5.Lookup(-844868247), 1266519994, true)) != ValueConverter2.ToBoolean(ValueConverter2.Get(b, StringTable5.Lookup(-844868247), 1266519994, true))) {
            return false;
        }
        if (ValueConverter2.Invoke(a, StringTable5.Lookup(-844729154), 1280549057, true) == ValueConverter2.Invoke(b, StringTable5.Lookup(-844729154), 1280549057, true)
            && ValueConverter2.ToDouble(ValueConverter2.Get(a, StringTable5.Lookup(-843736053), 706732572, true)) == ValueConverter2.ToDouble(ValueConverter2.Get(b, StringTable5.Lookup(-843736053), 706732572, true))
            && ValueConverter2.ToDouble(ValueConverter2.Get(a, StringTable5.Lookup(-843736025), 741163617, true)) == ValueConverter2.ToDouble(ValueConverter2.Get(b, StringTable5.Lookup(-843736025), 741163617, true))) {
            return ((ColorSpec)ValueConverter2.Get(a, StringTable5.Lookup(-844749415), 1247572323, true)).GetKey() == ((ColorSpec)ValueConverter2.Get(b, StringTable5.Lookup(-844749415), 1247572323, true)).GetKey();
        }
        return false;
    }

    /// <summary>
    /// True exactly for the values 1 to 7 with the lowest bit set. For example, 5 is in groups A
    /// and C, 6 is in B and C, and any value outside 1 to 7 is in no group.
    /// </summary>
    public static bool IsGroupA(int a)
    {
        return a == 1 || a == 3 || a == 5 || a == 7;
    }

    public static bool IsGroupB(int a)
    {
        return a == 2 || a == 3 || a == 6 || a == 7;
    }

    public static bool IsGroupC(int a)
    {
        return a == 4 || a == 5 || a == 6 || a == 7;
    }
}
