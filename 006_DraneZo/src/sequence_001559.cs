/// <summary>
/// Exposes size and glyph-metric values read from numeric attributes, with every bearing, bound and
/// glyph index fixed at zero, no glyph path and a top-left transform.
/// </summary>
internal sealed class SizeProvider : ContainerNode2, IDrawableSurface, IGlyphMetrics, IHasStyle {
    /// <summary>
    /// Returns a new empty instance each time, never this one, so callers get a separate node.
    /// </summary>
    internal override ConfigNode ParentNode() {
        return new SizeProvider();
    }
    /// <summary>
    /// Descent and ReadMargin read the same attribute, so both always report the same number.
    /// </summary>
    float IGlyphMetrics.GetDescent() {
        return ReadMargin();
    }
    /// <summary>
    /// The line gap comes from the attribute ReadWidth reads.
    /// </summary>
    float IGlyphMetrics.GetLineGap() {
        return ReadWidth();
    }
    /// <summary>
    /// The advance width comes from the attribute ReadHeight reads.
    /// </summary>
    float IGlyphMetrics.GetAdvanceWidth() {
        return ReadHeight();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetLeftBearing() {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetRightBearing() {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetXMin() {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetYMin() {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int GetGlyphIndex() {
        return 0;
    }
    /// <summary>
    /// Looks the attribute up by its decoded key on each call and narrows its number to float; no
    /// value is cached.
    /// </summary>
    internal float ReadWidth() {
        return (float)GetAttribute(StringDecoder2.GetString(1580719636)).GetNumber();
    }
    internal float ReadHeight() {
        return (float)GetAttribute(StringDecoder2.GetString(1580719115)).GetNumber();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public MeasurementProvider GetGlyphPath() {
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public EnumNameParser.AnchorPosition GetTransform() {
        return EnumNameParser.AnchorPosition.TopLeft;
    }
    /// <summary>
    /// The ascent comes from the attribute ReadSpacing reads.
    /// </summary>
    float IGlyphMetrics.GetAscent() {
        return ReadSpacing();
    }
    internal float ReadSpacing() {
        return (float)GetAttribute(StringDecoder2.GetString(1580719855)).GetNumber();
    }
    internal float ReadMargin() {
        return (float)GetAttribute(StringDecoder2.GetString(1580719866)).GetNumber();
    }
    internal override string GetName() {
        return StringDecoder2.GetString(1580917171);
    }
    internal override string[] GetChildNames() {
        // Only these two child names are reported: the default option name first, then the
        // character table name.
        return new string[]{OptionNames.GetDefaultName(), CharacterTable.GetTableName()};
    }
    public System.Drawing.SizeF ComputeSize() {
        // Reads both dimensions fresh from the attributes and returns whatever ApplySize makes of
        // the built SizeF.
        SizeProvider a = this;
        float height = a.ReadHeight();
        float width = a.ReadWidth();
        return a.ApplySize(new System.Drawing.SizeF(height, width));
    }
    public void ApplySize3(System.Drawing.SizeF a) {
    }
    public void DrawImage(ContentWriter7 a, System.Drawing.PointF b, System.Drawing.SizeF c) {
    }
}
internal sealed class KeyedTemplate : ConfigNode {
    internal override ConfigNode ParentNode() {
        return new KeyedTemplate();
    }
    /// <summary>
    /// Static, so the name is available without an instance; GetName returns the same string.
    /// </summary>
    internal static string GetTitle() {
        return StringDecoder2.GetString(1580437875);
    }
    internal override string GetName() {
        return GetTitle();
    }
}
internal sealed class StringKeyedCollection : ResourceRegistry.BoundedCache<string, PdfStream> {
    /// <summary>
    /// True only when the entry count is zero.
    /// </summary>
    public bool IsEmpty() {
        return this.GetEntries().Count == 0;
    }
}
/// <summary>
/// Holds a content vector that can be replaced, a kind, and three flags that are fixed once
/// constructed.
/// </summary>
internal abstract class PropertyDeclaration : NodeBase5 {
    private PropertyDeclaration.ContentHolder unused;
    private IntVector3 content;
    private bool isEmpty;
    private Position3 kind;
    private bool isLocked;
    private bool isHidden;
    public abstract void Apply(IntVector3 p0);
    /// <summary>
    /// Every field except content is set only here; only content can change later, through
    /// SetContent.
    /// </summary>
    public PropertyDeclaration(NodeBase6 parent, IntVector3 content, Position3 kind, bool isEmpty, bool isLocked, bool isHidden) : base(parent) {
        this.content = content;
        this.kind = kind;
        this.isEmpty = isEmpty;
        this.isLocked = isLocked;
        this.isHidden = isHidden;
    }
    public override bool IsEmpty() {
        return this.isEmpty;
    }
    public IntVector3 GetContent() {
        return this.content;
    }
    public void SetContent(IntVector3 a) {
        this.content = a;
    }
    public Position3 GetKind() {
        return this.kind;
    }
    public bool IsLocked() {
        return this.isLocked;
    }
    public bool IsHidden() {
        return this.isHidden;
    }
    /// <summary>
    /// Builds the kind's raw value, a separator, the content, then one of two markers chosen by the
    /// empty flag, then an extra marker for each of the locked and hidden flags that is set.
    /// </summary>
    public override string ToString() {
        System.Text.StringBuilder a = new System.Text.StringBuilder();
        a.Append(this.GetKind().GetValue()).Append(StringDecoder2.GetString(1580704150));
        a.Append(this.content.ToString());
        if (this.IsEmpty()) {
            a.Append(StringDecoder2.GetString(1579533893));
        } else {
            a.Append(StringDecoder2.GetString(1579533909));
        }
        if (this.IsLocked()) {
            a.Append(StringDecoder2.GetString(1579533930));
        }
        if (this.IsHidden()) {
            a.Append(StringDecoder2.GetString(1579533944));
        }
        return a.ToString();
    }
}
/// <summary>
/// Because this is a struct, calling a setter on a copy leaves the original unchanged; a default
/// instance holds two zero bytes.
/// </summary>
internal struct BytePair2 {
    private byte first;
    private byte second;
    internal byte GetFirst() {
        return this.first;
    }
    internal void SetFirst(byte a) {
        this.first = a;
    }
    internal byte GetSecond() {
        return this.second;
    }
    internal void SetSecond(byte a) {
        this.second = a;
    }
}
internal sealed class SafeExecutor {
    private readonly Context6 context;
    public SafeExecutor(Context6 context) {
        this.context = context;
    }
    /// <summary>
    /// A limit of -1 turns the check off and reports success without probing the stack.
    /// </summary>
    public bool TryEnsureStack() {
        if (this.context.GetEngine().GetOptions().GetMaxRecursionDepth() == -1) {
            return true;
        }
        try {
            // Throws when too little stack is left; on success the method returns true without
            // looking at the depth limit.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            return true;
        } catch (System.InsufficientExecutionStackException) {
        }
        // Reached only when the stack is low. Going past the configured depth throws through
        // ThrowHelper2; staying within it returns false so the caller can choose another way to
        // continue.
        if (this.context.CallStack.GetCount() > this.context.GetEngine().GetOptions().GetMaxRecursionDepth()) {
            ThrowHelper2.ThrowNotAvailable(this.context.GetRealm(), StringDecoder2.GetString(1579512504));
        }
        return false;
    }
    /// <summary>
    /// Runs the function on the default scheduler with DenyChildAttach, blocks this thread until
    /// the task finishes, then returns its result. GetResult rethrows the task's own exception
    /// rather than an AggregateException.
    /// </summary>
    private static R RunOnThreadPool<R>(System.Func<object, R> function, object value) {
        System.Threading.Tasks.Task<R> task = System.Threading.Tasks.Task.Factory.StartNew<R>(function, value, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach, System.Threading.Tasks.TaskScheduler.Default);
        if (!task.IsCompleted) {
            ((System.IAsyncResult)task).AsyncWaitHandle.WaitOne();
        }
        return task.GetAwaiter().GetResult();
    }
    [System.Serializable]
    private sealed class FuncInvoker<T0, T1> {
        public static System.Func<object, T1> Callback;
        public static readonly SafeExecutor.FuncInvoker<T0, T1> Instance = new SafeExecutor.FuncInvoker<T0, T1>();
        /// <summary>
        /// Unpacks a tuple of function and argument and calls the function with that argument,
        /// which fits the object-in shape RunOnThreadPool takes.
        /// </summary>
        internal T1 Invoke(object a) {
            System.Tuple<System.Func<T0, T1>, T0> pair = (System.Tuple<System.Func<T0, T1>, T0>)a;
            return pair.Item1.Invoke(pair.Item2);
        }
    }
}
/// <summary>
/// A break-statement node with one target identifier that may be absent.
/// </summary>
internal sealed class BreakNode : FillableResource {
    private IdentifierExpression2 target;
    public BreakNode(IdentifierExpression2 target) : base(NodeKind5.BreakStatement) {
        this.SetTarget(target);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal IdentifierExpression2 GetTarget() {
        return this.target;
    }
    private void SetTarget(IdentifierExpression2 target) {
        this.target = target;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static BreakNode Create(IdentifierExpression2 value) {
        return new BreakNode(value);
    }
    internal override ElementBase VisitWith(ref ExpressionContext.NodeEnumerator enumerator) {
        // Hands the target to the enumerator as an optional child, so a missing target is passed
        // on as such.
        return enumerator.NextOptional((ElementBase)this.GetTarget());
    }
    protected internal override object Accept(NodeVisitor visitor) {
        return visitor.VisitTryStatement(this);
    }
    public BreakNode WithTarget(IdentifierExpression2 target) {
        // Compares by reference, which skips any overloaded equality; an unchanged target returns
        // this same instance, so rewriting keeps node identity.
        if ((object)target != (object)this.GetTarget()) {
            return Create(target);
        }
        return this;
    }
}
internal sealed class AtxHeadingParser : PageElementHandler {
    public override bool CanHandle(IDocumentModel2 model) {
        // All scanning runs on a marked cursor inside using, so the mark is disposed however the
        // method exits.
        using (TextCursor cursor = model.GetCursor().Mark(false)) {
            TextBuffer source = cursor.GetSource();
            IndexRange indent = ReaderExtensions.ReadWhile(cursor, new System.Func<char, bool>(CharClass.IsIndentChar));
            // An indent measuring more than 3 rejects the line; 2 spaces pass, 4 do not.
            if (TextExtensions3.MeasureIndent(source.Slice(indent)) > 3) {
                return false;
            }
            IndexRange marker = ReaderExtensions.ReadWhileAny(cursor, new char[]{'#'});
            // The opening run must hold 1 to 6 '#'; "#######" has 7 and is rejected.
            if (marker.GetLength() < 1 || marker.GetLength() > 6) {
                return false;
            }
            char next = cursor.PeekChar();
            // The run must end the text or be followed by whitespace: "# Title" and a lone "#"
            // pass, "#Title" fails.
            return next == '\0' || char.IsWhiteSpace(next);
        }
    }
    public override SlotKey BuildStyle(IDocumentModel2 model) {
        // Only spaces are taken as leading trivia here; CanHandle has already limited the indent.
        TextCursor cursor = model.GetCursor().Mark();
        TextBuffer source = cursor.GetSource();
        IndexRange leading = ReaderExtensions.ReadWhileAny(cursor, new char[]{' '});
        ValueRenderer opening = model.GetRenderer().CreateMarker(source, ReaderExtensions.ReadWhileAny(cursor, new char[]{'#'}));
        ValueRenderer closing = null;
        char next = cursor.PeekChar();
        // Just one space or tab after the opening run is consumed and attached to the opening
        // marker as trivia; further whitespace stays in the content.
        if (next == ' ' || next == '\t') {
            IndexRange separator = ReaderExtensions.ReadOne(cursor);
            VisitableElement trivia = model.GetRenderer().CreateTrivia(source, separator);
            opening.GetTrailing().Add(trivia);
        }
        int contentStart = cursor.GetPosition();
        int contentEnd = source.Length();
        IndexRange trailing = IndexRange.Empty();
        // The closing sequence is found by scanning backward from the end, with PeekChar(-1)
        // reading the character just before position.
        int position = cursor.GetSource().Length();
        cursor.Seek(position);
        // States: 1 skips trailing whitespace, 2 walks a '#' run, 3 means a closing marker was
        // found, -1 means there is no closing sequence.
        int state = 1;
        while (contentStart != position) {
            char current = cursor.PeekChar(-1);
            switch (state) {
            case 1:
                if (current == '#') {
                    // Trailing then covers the whitespace after the last '#', from position up to
                    // the end of the text.
                    trailing = IndexRange.FromStartEnd(position, source.Length());
                    state = 2;
                } else if (!CharClass.IsWhitespace(current)) {
                    trailing = IndexRange.Empty();
                    state = -1;
                }
                break;
            case 2:
                // The run is a closing marker only when whitespace comes before it. For "## Title
                // ##  " the run [9,11) becomes the closing marker, trailing is [11,13) and content
                // is [3,9), "Title " with its space kept.
                if (CharClass.IsWhitespace(current)) {
                    IndexRange markerRange = IndexRange.FromStartEnd(position, trailing.GetStart());
                    closing = model.GetRenderer().CreateMarker(source, markerRange);
                    state = 3;
                    contentEnd = position;
                } else if (current != '#') {
                    trailing = IndexRange.Empty();
                    state = -1;
                }
                break;
            }
            if (state == 3 || state == -1) {
                // Whichever way the loop ends, the cursor is left at contentStart.
                cursor.Seek(contentStart);
                break;
            }
            position--;
            cursor.Seek(position);
        }
        // Still in state 2 means the '#' run reached contentStart, as in "# ##": that run becomes
        // the closing marker and the content is empty.
        if (state == 2) {
            contentEnd = position;
            IndexRange closingRange = IndexRange.FromStartEnd(contentEnd, trailing.GetStart());
            closing = model.GetRenderer().CreateMarker(source, closingRange);
        }
        IndexRange content = IndexRange.FromStartEnd(contentStart, contentEnd);
        CompositeOutput heading = model.GetRenderer().CreateHeading(opening, closing);
        if (!leading.IsEmpty()) {
            heading.GetLeading().Add(model.GetRenderer().CreateTrivia(source, leading));
        }
        if (!trailing.IsEmpty()) {
            heading.GetTrailing().Add(model.GetRenderer().CreateTrivia(source, trailing));
        }
        // The pushed node gets at most one child, the content slice, before Release.
        HostObject node = model.PushNode(heading);
        if (!content.IsEmpty()) {
            node.AddChild(source.Slice(content));
        }
        node.Release();
        return SlotKey.KindFive;
    }
}
/// <summary>
/// Fields of a bitmap info header; Read accepts the 12-byte core layout, the 40-byte layout and
/// longer ones, and Write always emits the 40-byte layout.
/// </summary>
internal sealed class BitmapHeader2 {
    internal int width;
    internal int height;
    internal ushort planes;
    internal ushort bitCount;
    internal uint compression;
    internal uint imageSize;
    internal int xPelsPerMeter;
    internal int yPelsPerMeter;
    internal uint clrUsed;
    internal uint clrImportant;
    internal int headerSize = 40;
    internal BitmapHeader2() {
    }
    internal void Read(System.IO.BinaryReader a) {
        // The size stored first decides which layout follows.
        this.headerSize = a.ReadInt32();
        if (this.headerSize == 12) {
            // The 12-byte core header keeps width and height in 16 bits. Setting the size to 40
            // makes Write emit a full header, with the fields the core layout lacks left at their
            // defaults.
            this.headerSize = 40;
            this.width = a.ReadUInt16();
            this.height = a.ReadUInt16();
            this.planes = a.ReadUInt16();
            this.bitCount = a.ReadUInt16();
            return;
        }
        this.width = a.ReadInt32();
        this.height = a.ReadInt32();
        this.planes = a.ReadUInt16();
        this.bitCount = a.ReadUInt16();
        this.compression = a.ReadUInt32();
        this.imageSize = a.ReadUInt32();
        this.xPelsPerMeter = a.ReadInt32();
        this.yPelsPerMeter = a.ReadInt32();
        this.clrUsed = a.ReadUInt32();
        this.clrImportant = a.ReadUInt32();
        if (this.headerSize > 40) {
            // Longer headers have their extra bytes read and dropped, and the size is set to 40 so
            // Write stays consistent with the fields kept.
            a.ReadBytes(this.headerSize - 40);
            this.headerSize = 40;
        }
    }
    internal void Write(System.IO.BinaryWriter a) {
        a.Write(this.headerSize);
        a.Write(this.width);
        a.Write(this.height);
        // Unsigned values are cast to signed types of the same width, which keeps their bits; the
        // header totals 40 bytes.
        a.Write((short)this.planes);
        a.Write((short)this.bitCount);
        a.Write((int)this.compression);
        a.Write((int)this.imageSize);
        a.Write(this.xPelsPerMeter);
        a.Write(this.yPelsPerMeter);
        a.Write((int)this.clrUsed);
        a.Write((int)this.clrImportant);
    }
    internal int GetPaletteSize() {
        if (this.bitCount == 32 || this.bitCount == 16) {
            // For 16 and 32 bits, compression 3 adds three 4-byte masks, 12 bytes; anything else
            // has no palette.
            if (this.compression != 3) return 0;
            return 12;
        }
        if (this.bitCount == 24) return 0;
        // Four bytes per colour, using clrUsed when it is set and 2^bitCount otherwise: 8 bits
        // with clrUsed 0 gives 256*4 = 1024, and 4 bits with clrUsed 10 gives 40.
        return (this.clrUsed != 0 ? (int)this.clrUsed : 1 << this.bitCount) * 4;
    }
}
internal sealed class XmlQueryContext : DisposableBase3, System.IDisposable {
    private readonly Document4 document;
    private readonly string baseUri;
    private readonly ReferenceResolver resolver;
    private readonly LogSinkBase logSink;
    private readonly SymbolIndex symbols;
    private readonly ContentBridge writerSource;
    private readonly NodeVisitor6 visitor = NodeVisitor6.Default;
    private PathBuilder16 errors = new PathBuilder16();
    /// <summary>
    /// The content bridge is built on the same resolver that each XPathContext from Create gets.
    /// </summary>
    public XmlQueryContext(Document4 document, string baseUri, NameTable5 nameTable, LogSinkBase logSink) {
        this.document = document;
        this.baseUri = baseUri;
        resolver = new ReferenceResolver(nameTable);
        this.logSink = logSink;
        symbols = new SymbolIndex(document);
        writerSource = new ContentBridge(resolver);
    }
    public XPathContext Create() {
        // Every call makes a fresh namespace manager on a new NameTable, so prefixes added in one
        // context do not show in another.
        return new XPathContext(document, new System.Xml.XmlNamespaceManager(new System.Xml.NameTable()), baseUri, resolver, visitor, logSink);
    }
    /// <summary>
    /// Uses the caller's manager, so its namespace bindings carry over into the context.
    /// </summary>
    public XPathContext Create(System.Xml.XmlNamespaceManager manager) {
        return new XPathContext(document, manager, baseUri, resolver, visitor, logSink);
    }
    public TagMatcher Evaluate() {
        return this.Evaluate(default(Context8));
    }
    /// <summary>
    /// Every matcher gets the same errors builder, so errors gather across evaluations and
    /// GetErrors sees them all.
    /// </summary>
    public TagMatcher Evaluate(Context8 context) {
        return new TagMatcher(context, errors);
    }
    public ContentBridge GetWriterSource() {
        return writerSource;
    }
    public PathBuilder16 GetErrors() {
        return errors;
    }
    public void Dispose() {
    }
}
internal sealed class CssValueHandler : ResolverBase4 {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580692006);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() {
        return ValueKind2.BorderWidth;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() {
        return false;
    }
    /// <summary>
    /// Not inherited, with Medium as the initial value.
    /// </summary>
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Medium;
    }
    public override Registry2<CssValue3> GetAllowedValues() {
        return ValueCatalog.Lookups.BorderWidths.Keywords;
    }
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
        // Checks run after the base computation. A primitive value of primitive type 2, or a
        // negative length, is rejected with the exception CharUtils.DuplicateName builds from the
        // value's text.
        CssValue3 value = base.ComputeValue(measurement, engine);
        if (value.CSSValueType == 1) {
            if (((CssPrimitiveValue)(object)value).PrimitiveType == 2) {
                throw CharUtils.DuplicateName(value.CSSText);
            }
        }
        NotSupportedWriter length = (object)value as NotSupportedWriter;
        if (length != null && ((object)length is CssLength || (object)length is CssLength3)) {
            if (length.GetFloatValue(length.PrimitiveType) < 0) {
                throw CharUtils.DuplicateName(length.CSSText);
            }
        }
        return value;
    }
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration pseudoElt, CssValue3 inherit, int index) {
        // The computed border style is read first; None or Hidden yields Standard2 whatever the
        // width says.
        CssValue3 style = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.BorderStyle));
        if (ValueCatalog.Palette.None == style || ValueCatalog.Palette.Hidden == style) {
            return ValueCatalog.Palette.Standard2;
        }
        NotSupportedWriter length = (object)inherit as NotSupportedWriter;
        // A negative inherited length falls back to Medium rather than being passed to the base
        // resolver.
        if (length != null && ((object)length is CssLength || (object)length is CssLength3)) {
            if (length.GetFloatValue(length.PrimitiveType) < 0) {
                return ValueCatalog.Palette.Medium;
            }
        }
        return base.ResolveValue(element, engine, boundary, pseudoElt, inherit, index);
    }
}
internal class NodeBase6 {
    /// <summary>
    /// The wrapped node is reported as the parent; the index stays -1 until it is set.
    /// </summary>
    private ILayoutNode2 node;
    private int index = -1;
    public NodeBase6(ILayoutNode2 n) {
        this.node = n;
    }
    public NodeBase6(ILayoutNode2 n, int index) : this(n) {
        this.SetIndex(index);
    }
    public ILayoutNode2 GetParent() {
        return node;
    }
    public ILayoutNode2 GetAncestor(int idx) {
        // Walks idx links with Skip and returns that link's node, or null when the chain is
        // shorter.
        NodeBase6 tag = Skip(idx);
        if (tag == null) {
            return null;
        }
        return tag.GetParent();
    }
    /// <summary>
    /// The base has no next link, so any chain ends here unless a subclass overrides this.
    /// </summary>
    public virtual NodeBase6 GetNext() {
        return null;
    }
    public NodeBase6 Skip(int i) {
        NodeBase6 finalNode = this;
        // Stops after i steps or at null. On A→B→C, Skip(2) gives C; on A→B it gives null; zero or
        // negative i gives this.
        for (int j = 0; j < i && finalNode != null; j++, finalNode = finalNode.GetNext()) {
        }
        return finalNode;
    }
    public virtual bool HasChildren() {
        return false;
    }
    public void SetIndex(int i) {
        this.index = i;
    }
    public int GetIndex() {
        return this.index;
    }
    protected string GetDisplayName() {
        // With no parent a fixed decoded string is returned.
        if (this.GetParent() != null) {
            string t = this.GetParent().ToString();
            int lastIndex = t.LastIndexOf('.');
            if (lastIndex >= 0) {
                // The text after the last dot is kept only when a '@' appears after the first
                // character: "a.b.C@1f" gives "C@1f", while "a.b.C" is returned whole.
                if (t.IndexOf('@') > 0) {
                    return t.Substring(lastIndex + 1);
                }
            }
            return t;
        }
        return StringDecoder2.GetString(1580709356);
    }
    public override string ToString() {
        // Produces the decoded prefix, then the index, then the display name in parentheses.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringDecoder2.GetString(1579533716));
        builder.Append(this.GetIndex()).Append('(');
        builder.Append(this.GetDisplayName());
        builder.Append(')');
        string output = builder.ToString();
        return output;
    }
}
/// <summary>
/// A string-valued set of four shared instances; the private constructor stops other code from
/// making more, and as Equals is not overridden they compare by reference.
/// </summary>
internal sealed class Position3 {
    private string value;
    private Position3(string value) {
        this.value = value;
    }
    public static Position3 Start = new Position3(StringDecoder2.GetString(1580674625));
    public static Position3 Center = new Position3(StringDecoder2.GetString(1580716898));
    public static Position3 End = new Position3(StringDecoder2.GetString(1580718625));
    public static Position3 Stretch = new Position3(StringDecoder2.GetString(1580668665));
    public string GetValue() {
        return value;
    }
    public override string ToString() {
        // ToString adds a decoded prefix, while GetValue returns the raw value.
        string prefix = StringDecoder2.GetString(1579533518);
        return prefix + value;
    }
}
internal sealed class WhitespaceNode : Placeholder {
    public static readonly string Space = new string(new char[]{' '});
    [System.Runtime.CompilerServices.SpecialName]
    public override string Text() {
        return Space;
    }
    /// <summary>
    /// Drawing only closes the current path on the context; nothing else is rendered.
    /// </summary>
    public override void Render(IGraphicsContext3 context) {
        context.ClosePath();
    }
    /// <summary>
    /// Returns 0 for any text, so this node adds no measured width.
    /// </summary>
    public override int Measure(string text) {
        return 0;
    }
    public override string ToString() {
        return Space;
    }
}
internal static class GraphicsHelpers {
    internal static double InchesToPixels(double pt) {
        return UnitConverter6.PointsToInches(pt * 96);
    }
    internal static string OrientationName(BorderStyle4 value) {
        // Any value not listed falls back to the string used for Strict.
        switch (value) {
        case BorderStyle4.Strict:
            return StringDecoder2.GetString(1580251147);
        case BorderStyle4.Transitional:
            return StringDecoder2.GetString(1580251167);
        case BorderStyle4.Frameset:
            return StringDecoder2.GetString(1580336104);
        default:
            return StringDecoder2.GetString(1580251147);
        }
    }
    internal static string AlignmentName(Alignment5 alignment) {
        switch (alignment) {
        case Alignment5.EightBit:
            return StringDecoder2.GetString(1580251155);
        case Alignment5.Indexed:
            // Indexed maps to the same decoded string as Frameset in OrientationName, and unlisted
            // values share the TrueColorAlpha string.
            return StringDecoder2.GetString(1580336104);
        case Alignment5.TrueColorAlpha:
            return StringDecoder2.GetString(1580251172);
        default:
            return StringDecoder2.GetString(1580251172);
        }
    }
    internal static string TileModeName(TileMode mode) {
        // Each flip mode has its own string, and unlisted modes fall back to the Clamp string.
        switch (mode) {
        case TileMode.Clamp:
            return StringDecoder2.GetString(1580497591);
        case TileMode.Tile:
            return StringDecoder2.GetString(1580251195);
        case TileMode.TileFlipX:
            return StringDecoder2.GetString(1580251340);
        case TileMode.TileFlipY:
            return StringDecoder2.GetString(1580251328);
        case TileMode.TileFlipXY:
            return StringDecoder2.GetString(1580251348);
        default:
            return StringDecoder2.GetString(1580497591);
        }
    }
}
