/// <summary>
/// Registers script member names for three host types, holds a text emitter's working context,
/// defines shape elements that load from XML, validate and clone themselves, defines two script
/// components, and implements a streaming JSON writer. Each binder adds its members in Register and
/// reports its managed type, with RootObjectBinder.ObjectType as its parent. The shapes follow one
/// pattern: LoadXml reads their own attributes and then calls the base, Validate checks their own
/// fields and then the base, and Clone(bool, Document) builds a fresh instance, copies link data
/// shallowly or deeply, and then calls CopyFrom. The JSON writer keeps two parallel stacks, one of
/// scope kinds and one of per-scope item counts, plus one pending property name. Every value and
/// scope opener goes through WriteToken, which places commas, newlines, indentation and the name
/// before the text.
/// </summary>
internal sealed class SlwBinding : BaseMemberBinder {
    private static readonly System.Type managedType;
    static SlwBinding() {
        managedType = typeof(SlwType);
    }
    public override void Register() {
        // Every name is registered with Arity.Any. The last two keys used here also appear in
        // VghBinding and AaakBinding, so all three types expose those two members.
        AddMember(StringTable.Lookup(-1427161048), Arity.Any);
        AddMember(StringTable.Lookup(-1427997792), Arity.Any);
        AddMember(StringTable.Lookup(-1427433465), Arity.Any);
        AddMember(StringTable.Lookup(-1427997737), Arity.Any);
        AddMember(StringTable.Lookup(-1427623628), Arity.Any);
        AddMember(StringTable.Lookup(-1427503291), Arity.Any);
        AddMember(StringTable.Lookup(-1427998415), Arity.Any);
    }
    /// <summary>
    /// The type is resolved once in the static constructor and cached in a readonly field, so each
    /// call returns that same Type.
    /// </summary>
    public override System.Type ManagedType {
        get { return managedType; }
    }
    protected override System.Type ParentType {
        get { return RootObjectBinder.ObjectType; }
    }
}
internal sealed class VghBinding : BaseMemberBinder {
    private static readonly System.Type managedType;
    static VghBinding() {
        managedType = typeof(VghType);
    }
    /// <summary>
    /// Adds four members. The last two use the same lookup keys as the other two binders.
    /// </summary>
    public override void Register() {
        AddMember(StringTable.Lookup(-1427999625), Arity.Any);
        AddMember(StringTable.Lookup(-1427113126), Arity.Any);
        AddMember(StringTable.Lookup(-1427503291), Arity.Any);
        AddMember(StringTable.Lookup(-1427998415), Arity.Any);
    }
    public override System.Type ManagedType {
        get { return managedType; }
    }
    protected override System.Type ParentType {
        get { return RootObjectBinder.ObjectType; }
    }
}
internal sealed class AaakBinding : BaseMemberBinder {
    private static readonly System.Type managedType;
    static AaakBinding() {
        managedType = typeof(AaakType);
    }
    public override void Register() {
        // Registers only the two members that all three binders share.
        AddMember(StringTable.Lookup(-1427503291), Arity.Any);
        AddMember(StringTable.Lookup(-1427998415), Arity.Any);
    }
    public override System.Type ManagedType {
        get { return managedType; }
    }
    protected override System.Type ParentType {
        get { return RootObjectBinder.ObjectType; }
    }
}
internal sealed partial class TextEmitter {
    internal partial struct EmitterState {
        internal partial struct EmitterContext {
            /// <summary>
            /// Scalar state starts at zero or empty and the element and anchor lists start empty.
            /// The prefix and suffix defaults are applied only when a builder is given, so with a
            /// null builder both stay null.
            /// </summary>
            public EmitterContext(System.Text.StringBuilder builder, Sequence<TextEmitter.TextPart> parts, System.Collections.Generic.Dictionary<string, string> attributes) {
                this.builder = builder;
                prefix = null;
                suffix = null;
                depth = 0;
                pendingText = string.Empty;
                openElements = new ResizableList<TextEmitter.OpenElement>();
                position = 0;
                index = 0;
                offset = 0;
                anchors = new ResizableList<Anchor>();
                if (builder != null) {
                    prefix = TextEmitter.EmitterState.DefaultPrefix;
                    suffix = TextEmitter.EmitterState.DefaultSuffix;
                }
                // The parts are kept as an array, and ToSequence wraps that array again when a
                // caller asks for them.
                this.parts = parts.ToArray();
                this.attributes = attributes;
            }
            public Sequence<TextEmitter.TextPart> ToSequence() {
                return new Sequence<TextEmitter.TextPart>(parts);
            }
            private void SetSequence(Sequence<TextEmitter.TextPart> value) {
                parts = value.ToArray();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            public bool HasValidIndex() {
                // The index starts at 0 in the constructor, so a new context reports a valid index
                // until something sets the index negative.
                return index >= 0;
            }
        }
    }
}
internal sealed partial class ShapeElement : ElementBase {
    internal override void Accept(IVisitor visitor) {
        // Double dispatch: the visitor's shape-specific method receives this instance.
        visitor.VisitShapeElement(this);
    }
    internal override int Kind {
        get { return 2; }
    }
    public ShapeElement Clone() {
        // CloneCore is called with true and the owner document, so the result belongs to the same
        // document as the source.
        ShapeElement copy = (ShapeElement)CloneCore(true, OwnerDocument);
        return copy;
    }
    internal override IElement Clone(bool deep, Document document) {
        CheckState();
        ShapeElement copy = new ShapeElement(document);
        copy.CopyFrom(this);
        return copy;
    }
}
internal sealed class ScaledShape : ShapeBase {
    private System.Drawing.PointF origin;
    private System.Drawing.PointF target;
    private float width;
    private float height;
    /// <summary>
    /// The size fields are zeroed first and then overwritten with the arguments. This constructor
    /// does not validate, so a zero or negative size is only rejected by a later Validate or by the
    /// setters.
    /// </summary>
    internal ScaledShape(Document document, System.Collections.Generic.List<PathSegment> segments, System.Drawing.PointF origin, System.Drawing.PointF target, float width, float height) : base(document, segments) {
        this.width = 0f;
        this.height = 0f;
        this.origin = origin;
        this.target = target;
        this.width = width;
        this.height = height;
    }
    internal ScaledShape(Document document, System.Collections.Generic.List<PathSegment> segments) : base(document, segments) {
        width = 0f;
        height = 0f;
    }
    /// <summary>
    /// Loads every attribute before validating, so XML with a width or height of zero or less makes
    /// construction throw ArgumentException.
    /// </summary>
    internal ScaledShape(System.Xml.XmlElement element, Document document) : base(element, document) {
        width = 0f;
        height = 0f;
        LoadXml(element);
        Validate();
    }
    internal override void LoadXml(System.Xml.XmlElement element) {
        // The origin, target, width and height are read before base.LoadXml, which then reads the
        // attributes shared by all shapes. The sizes default to 0f, which Validate rejects.
        origin = XmlHelper.ReadPoint(element, StringTable.Lookup(-1427701422), true);
        target = XmlHelper.ReadPoint(element, StringTable.Lookup(-1427701433), true);
        width = XmlHelper.ReadFloat(element, StringTable.Lookup(-1427701380), 0f, true);
        height = XmlHelper.ReadFloat(element, StringTable.Lookup(-1427701406), 0f, true);
        base.LoadXml(element);
    }
    internal override void Accept(IVisitor visitor) {
        visitor.VisitScaledShape(this);
    }
    public System.Drawing.PointF Origin() {
        return origin;
    }
    public void SetOrigin(System.Drawing.PointF value) {
        origin = value;
    }
    public System.Drawing.PointF Target() {
        return target;
    }
    public void SetTarget(System.Drawing.PointF value) {
        target = value;
    }
    public float Width() {
        return width;
    }
    public void SetWidth(float value) {
        // Validates before assigning, so a rejected value leaves the previous width in place.
        ValidateWidth(value);
        width = value;
    }
    public float Height() {
        return height;
    }
    public void SetHeight(float value) {
        // As in SetWidth, a failed check leaves the stored height unchanged.
        ValidateHeight(value);
        height = value;
    }
    internal override void Validate() {
        // Checks this shape's own sizes first, so a bad size throws before any base-class
        // validation runs.
        ValidateWidth(Width());
        ValidateHeight(Height());
        base.Validate();
    }
    private void ValidateWidth(float value) {
        // The test is value <= 0f, so zero fails too. For example, 0.5f passes while 0f and -1f
        // throw. A NaN compares false and passes.
        if (value <= 0f) {
            throw new System.ArgumentException(string.Format(StringTable.Lookup(-1427679634), StringTable.Lookup(-1427701380), StringTable.Lookup(-1427701448)));
        }
    }
    private void ValidateHeight(float value) {
        if (value <= 0f) {
            throw new System.ArgumentException(string.Format(StringTable.Lookup(-1427679634), StringTable.Lookup(-1427701406), StringTable.Lookup(-1427701448)));
        }
    }
    public ScaledShape Clone() {
        ScaledShape copy = (ScaledShape)CloneCore(true, OwnerDocument);
        return copy;
    }
    internal override IElement Clone(bool deep, Document document) {
        CheckState();
        // Starts from an empty segment list. The link data and children come from the deep or
        // shallow branch, and the fields come from CopyFrom.
        ScaledShape copy = new ScaledShape(document, new System.Collections.Generic.List<PathSegment>());
        if (deep) {
            copy.CopyLinkAndChildren(this);
        } else {
            copy.CopyLinkFrom(this);
        }
        copy.CopyFrom(this);
        return copy;
    }
    internal override void CopyFrom(IElement source) {
        // The cast throws InvalidCastException for any source that is not a ScaledShape. All four
        // fields are copied directly, without the setters' validation.
        ScaledShape shape = (ScaledShape)source;
        origin = shape.origin;
        target = shape.target;
        width = shape.width;
        height = shape.height;
        base.CopyFrom(shape);
    }
}
internal sealed class ConstantReference : ComponentBase {
    private static readonly Descriptor descriptor;
    private Model model;
    internal ConstantReference(BindingContext context, Scope scope, CallContext source, FunctionTable functions) : base(context, scope, descriptor) {
        sourceModel = source;
        // The model is created with this component as its owner. PrototypeBinding then reads it
        // back, so SetModel must run before that line.
        SetModel(new Model(context, scope, this, functions));
        // Length is bound to 0 and flagged Internal, and the prototype is bound to the model and
        // flagged Fixed.
        LengthBinding = new Binding(0, ValueFlags.Internal);
        PrototypeBinding = new Binding(GetModel(), ValueFlags.Fixed);
    }
    static ConstantReference() {
        descriptor = new Descriptor(StringTable.Lookup(-1426222118));
    }
    private Model GetModel() {
        return model;
    }
    private void SetModel(Model value) {
        model = value;
    }
    public Output Resolve() {
        Output result = Resolve(GetModel());
        return result;
    }
    public override ScriptObject Resolve(ScriptValue[] arguments, ScriptValue value) {
        // A null or undefined receiver makes ErrorReporter raise a type error before any
        // resolution is attempted.
        if (ValueChecker.IsNullOrUndefined(value)) {
            ErrorReporter.ThrowTypeError(ErrorInfo, null);
        }
        return Resolve(value);
    }
}
internal sealed class FunctionNode : ComponentBase {
    private static readonly Descriptor descriptor;
    private BooleanFunctionTable table;
    internal FunctionNode(BindingContext context, Scope scope, CallContext source, FunctionTable functions) : base(context, scope, descriptor) {
        sourceModel = source;
        // The boolean function table must be set before PrototypeBinding reads it through
        // Function().
        SetFunction(new BooleanFunctionTable(context, scope, this, functions));
        LengthBinding = new Binding(CoreNames.One, ValueFlags.Internal);
        PrototypeBinding = new Binding(Function(), ValueFlags.Fixed);
    }
    static FunctionNode() {
        descriptor = new Descriptor(StringTable.Lookup(-1427968676));
    }
    internal BooleanFunctionTable Function() {
        return table;
    }
    private void SetFunction(BooleanFunctionTable value) {
        table = value;
    }
    public override ScriptValue Invoke(ScriptValue thisValue, ScriptValue[] arguments) {
        // Called with no arguments, it returns false. Otherwise only the first argument is
        // converted through KeyResolver.ToBoolean and any other arguments are ignored.
        if (arguments.Length == 0) {
            return false;
        }
        return KeyResolver.ToBoolean(arguments[0]);
    }
    public Call CreateCall(Arguments arguments) {
        // The call shares this node's binding context, and its sourceModel is pointed at the
        // boolean function table rather than at the node.
        Call call = new Call(GetBindingContext(), arguments);
        call.sourceModel = Function();
        return call;
    }
}
internal sealed partial class LinkedShape : BoundedShapeBase {
    internal LinkedShape(Document document, Link link, System.Drawing.RectangleF bounds, System.Drawing.RectangleF viewBox) : base(document, bounds, viewBox) {
        // A null link throws ArgumentException before any link data is created.
        ValidateLink(link);
        ApplyLink(link);
    }
    internal override void LoadXml(System.Xml.XmlElement element) {
        // The link data is loaded through the document's reference store under the same looked-up
        // key that SetLinkArgs uses, so loading and assignment address one slot.
        OwnerDocument.References.Load<LinkChangedArgs>(this, element, ref linkArgs, StringTable.Lookup(-1427682144));
        base.LoadXml(element);
    }
    internal override void Accept(IVisitor visitor) {
        // The order is enter, attach link data and base children, then leave, so the visitor sees
        // the link inside this shape's enter/leave pair.
        visitor.VisitLinkedShape(this);
        Attach(visitor);
        visitor.LeaveLinkedShape(this);
    }
    internal override void Attach(IVisitor visitor) {
        linkArgs.Attach(visitor);
        base.Attach(visitor);
    }
    private void SetLinkArgs(LinkChangedArgs args) {
        ValidateLink(args.GetLink());
        // The args are not stored directly. They are assigned through the document's reference
        // store, which receives this shape, the field and the key together.
        OwnerDocument.References.Assign<LinkChangedArgs>(this, ref linkArgs, StringTable.Lookup(-1427682144), args);
    }
    public Link Link() {
        // Returns null when no link data exists yet, instead of throwing.
        return GetLinkArgs() == null ? null : GetLinkArgs().GetLink();
    }
    private void ApplyLink(Link link) {
        ValidateLink(link);
        // The first call wraps the link in new LinkChangedArgs. Later calls change the link on the
        // existing args, so the stored args object stays the same.
        if (GetLinkArgs() == null) {
            SetLinkArgs(new LinkChangedArgs(link, OwnerDocument));
        } else {
            GetLinkArgs().SetLink(link);
        }
    }
    public void ReplaceLink(Link link) {
        ApplyLink(link);
    }
    internal override void Validate() {
        ValidateLink(GetLinkArgs().GetLink());
        base.Validate();
    }
    private void ValidateLink(Link link) {
        if (link == null) {
            throw new System.ArgumentException(string.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427682144), StringTable.Lookup(-1427629235)));
        }
    }
    internal override void Commit(bool notify = true) {
        // Does nothing until link data exists. Otherwise the notify flag is passed through to the
        // link args. The base Commit is not called here.
        if (GetLinkArgs() != null) {
            GetLinkArgs().Commit(notify);
        }
    }
    internal override void ApplyStyle(StyleBase style) {
        StyleSet styleSet = style as StyleSet;
        if (styleSet != null) {
            // For a StyleSet, the Fill flag is cleared before the base applies the style, so the
            // fill setting is dropped from it.
            styleSet.ClearFlag(StyleFlag.Fill);
        }
        base.ApplyStyle(styleSet);
    }
    public LinkedShape Clone() {
        LinkedShape copy = (LinkedShape)CloneCore(true, OwnerDocument);
        return copy;
    }
    internal override IElement Clone(bool deep, Document document) {
        CheckState();
        // A deep clone takes the deep link path and a shallow clone takes the shallow one. Either
        // way, CopyFrom runs last.
        LinkedShape copy = new LinkedShape(document);
        if (deep) {
            copy.CopyLinkAndChildren(this);
        } else {
            copy.CopyLinkFrom(this);
        }
        copy.CopyFrom(this);
        return copy;
    }
    internal override void CopyLinkFrom(IElement source) {
        LinkedShape shape = (LinkedShape)source;
        // The source's Link object itself is applied, not a copy. ApplyLink throws if the source
        // has no link.
        ApplyLink(shape.Link());
        base.CopyLinkFrom(source);
    }
    internal override void CopyLinkAndChildren(IElement source) {
        LinkedShape shape = (LinkedShape)source;
        if (shape.Link() != null) {
            // The link is cloned into this shape's document, so a deep copy does not share the
            // source's Link. A source without a link is skipped here rather than rejected.
            ApplyLink((Link)shape.Link().CloneCore(true, OwnerDocument, (Token)null, -1));
        }
        base.CopyLinkAndChildren(shape);
    }
    internal override void Release() {
        // The link args are released before the base releases the rest of the shape.
        linkArgs.Release();
        base.Release();
    }
}
internal sealed partial class JsonWriter : WriterBase {
    private readonly System.IO.TextWriter writer;
    private readonly string indent;
    /// <summary>
    /// Both stacks are mutable structs, so these fields stay non-readonly. On a readonly field,
    /// each Push, Pop and SetTop would act on a temporary copy.
    /// </summary>
    private ValueStack<ScopeKind> scopes;
    private ValueStack<int> counts;
    /// <summary>
    /// Holds a name written by WritePropertyName until the next token consumes it. Only one name
    /// can be pending at a time.
    /// </summary>
    private string pendingName;
    public JsonWriter(System.IO.TextWriter output, string indent) {
        writer = output;
        if (writer == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(-1426138630));
        }
        // Only null, empty or whitespace-only indents are accepted, and null becomes empty. An
        // empty indent means compact output with no newlines or indentation.
        if (!string.IsNullOrWhiteSpace(indent)) {
            throw new System.ArgumentException(StringTable.Lookup(-1426139061), StringTable.Lookup(-1426138643));
        }
        this.indent = indent ?? string.Empty;
        // Both stacks start with room for 8 entries and grow on demand.
        counts = new ValueStack<int>(8);
        scopes = new ValueStack<ScopeKind>(8);
    }
    internal int Depth() {
        return scopes.Count();
    }
    public override void WriteStartArray() {
        BeginScope(ScopeKind.Object);
    }
    public override void WriteEndArray() {
        EndScope();
    }
    public override void WriteStartObject() {
        BeginScope(ScopeKind.Array);
    }
    public override void WriteEndObject() {
        EndScope();
    }
    public override void WritePropertyName(string name) {
        if (name == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(-1426138608));
        }
        // Names are only allowed while the top scope is of kind Object, so a name at depth 0
        // throws.
        if (Depth() == 0 || scopes.Peek() != ScopeKind.Object) {
            throw new System.InvalidOperationException(StringTable.Lookup(-1426138597));
        }
        // A second name before a value throws, and the message includes the name already pending.
        if (pendingName != null) {
            throw new System.InvalidOperationException(string.Concat(StringTable.Lookup(-1426138590), pendingName));
        }
        pendingName = name;
    }
    public override void WriteValue(string value) {
        // A null string is written as the null literal instead of a quoted string.
        if (value == null) {
            WriteNull();
            return;
        }
        WriteToken(value, ValueFormat.Quoted);
    }
    public override void WriteNull() {
        WriteToken(StringTable.Lookup(-1427167051), ValueFormat.Literal);
    }
    public override void WriteValue(bool value) {
        WriteToken(value ? StringTable.Lookup(-1427143177) : StringTable.Lookup(-1427158906), ValueFormat.Literal);
    }
    public void WriteValue(int value) {
        WriteToken(value.ToString(System.Globalization.CultureInfo.InvariantCulture), ValueFormat.Literal);
    }
    public override void WriteValue(long value) {
        WriteToken(value.ToString(System.Globalization.CultureInfo.InvariantCulture), ValueFormat.Literal);
    }
    public override void WriteValue(double value) {
        // NaN and infinities throw ArgumentOutOfRangeException because they have no JSON number
        // form. Finite values use invariant culture, so the decimal point never depends on the
        // locale.
        if (double.IsNaN(value) || double.IsInfinity(value)) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(-1426138557), value, null);
        }
        WriteToken(value.ToString(System.Globalization.CultureInfo.InvariantCulture), ValueFormat.Literal);
    }
    private bool HasIndent() {
        return indent != string.Empty;
    }
    private void WriteNewLine() {
        if (!HasIndent()) {
            return;
        }
        writer.WriteLine();
    }
    /// <summary>
    /// With null, the current depth is used. For example, an indent of two spaces at depth 2 writes
    /// four spaces, and nothing is written when the indent is empty.
    /// </summary>
    private void WriteIndent(System.Nullable<int> levels) {
        if (!HasIndent()) {
            return;
        }
        int total = levels ?? Depth();
        for (int i = 0; i < total; i++) {
            writer.Write(indent);
        }
    }
    private void BeginScope(ScopeKind kind) {
        // The opener is written as a ScopeStart token before the push, so the comma and newline
        // placement uses the enclosing scope's count. The opener itself counts as one item there.
        WriteToken(kind == ScopeKind.Array ? StringTable.Lookup(-1427167889) : StringTable.Lookup(-1427168517), ValueFormat.ScopeStart);
        counts.Push(0);
        scopes.Push(kind);
    }
    private void EndScope() {
        if (Depth() == 0) {
            throw new System.InvalidOperationException(StringTable.Lookup(-1426138506));
        }
        // Closing a scope while a name is still waiting for its value throws.
        if (pendingName != null) {
            throw new System.InvalidOperationException(string.Concat(StringTable.Lookup(-1426138590), pendingName));
        }
        // Only a scope that has items gets a newline and an indent of Depth() - 1 before the
        // closer, which aligns the closer with its opener's line. An empty scope closes right
        // after its opener.
        if (counts.Peek() > 0) {
            WriteNewLine();
            WriteIndent(Depth() - 1);
        }
        // The closer is chosen from the popped kind, and the count stack is popped right after, so
        // the two stacks stay the same height.
        writer.Write(scopes.Pop() == ScopeKind.Array ? StringTable.Lookup(-1427167091) : StringTable.Lookup(-1427168821));
        counts.Pop();
    }
    private void WriteToken(string text, ValueFormat format) {
        // At depth 0 only Literal tokens are rejected, so a bare number, boolean or null cannot be
        // written outside a scope.
        if (Depth() == 0 && format == ValueFormat.Literal) {
            throw new System.InvalidOperationException(StringTable.Lookup(-1426138479));
        }
        System.IO.TextWriter output = writer;
        if (Depth() > 0) {
            if (scopes.Peek() == ScopeKind.Object && pendingName == null) {
                throw new System.InvalidOperationException(StringTable.Lookup(-1426138456));
            }
            // Any item after the first in a scope is preceded by a comma. For example, with a
            // count of 2 the third item writes a comma, then a newline, then its text.
            if (counts.Peek() > 0) {
                output.Write(',');
            }
            WriteNewLine();
        }
        // The pending name is taken and cleared before writing, so the name is used by this one
        // token only.
        string name = pendingName;
        pendingName = null;
        if (name != null) {
            WriteIndent(null);
            WriteQuoted(name, output);
            // The separator after the name is chosen by whether indentation is on, giving one form
            // for pretty output and another for compact output.
            output.Write(HasIndent() ? StringTable.Lookup(-1427427899) : StringTable.Lookup(-1427163171));
        }
        // In an Array-kind scope values get their own indent. In an Object-kind scope the indent
        // was already written before the name.
        if (Depth() > 0 && scopes.Peek() == ScopeKind.Array) {
            WriteIndent(null);
        }
        if (format == ValueFormat.Quoted) {
            WriteQuoted(text, output);
        } else {
            output.Write(text);
        }
        if (Depth() > 0) {
            // After the write, the item count of the innermost scope goes up by one, which drives
            // both the next comma and whether EndScope writes a newline.
            counts.SetTop(counts.Peek() + 1);
        }
    }
    private static void WriteQuoted(string text, System.IO.TextWriter output) {
        // A null text gives length 0, so the result is just a pair of quotes and the loop never
        // indexes into null.
        int length = (text ?? string.Empty).Length;
        output.Write('"');
        for (int i = 0; i < length; i++) {
            char ch = text[i];
            switch (ch) {
            case '"':
            case '\\':
                // Quotes and backslashes are escaped by a preceding backslash.
                output.Write('\\');
                output.Write(ch);
                break;
            case '\b':
                output.Write(StringTable.Lookup(-1427315701));
                break;
            case '\t':
                output.Write(StringTable.Lookup(-1427166188));
                break;
            case '\n':
                output.Write(StringTable.Lookup(-1427166237));
                break;
            case '\f':
                output.Write(StringTable.Lookup(-1427427835));
                break;
            case '\r':
                output.Write(StringTable.Lookup(-1427166179));
                break;
            default:
                // Any other character below the space character is written as a looked-up escape
                // prefix followed by its numeric code in a looked-up number format. Characters
                // from the space upward are written unchanged.
                if (ch < ' ') {
                    output.Write(StringTable.Lookup(-1427427826));
                    int code = ch;
                    output.Write(code.ToString(StringTable.Lookup(-1427427785), System.Globalization.CultureInfo.InvariantCulture));
                } else {
                    output.Write(ch);
                }
                break;
            }
        }
        output.Write('"');
    }
    private struct ValueStack<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable where T : struct {
        private T[] items;
        private int count;
        public ValueStack(int capacity) {
            this = default(ValueStack<T>);
            items = new T[capacity];
            SetCount(0);
        }
        private int Capacity() {
            return items.Length;
        }
        public int Count() {
            return count;
        }
        private void SetCount(int value) {
            count = value;
        }
        public T Peek() {
            // Peek on an empty stack throws InvalidOperationException. SetTop does no such check.
            if (Count() <= 0) {
                throw new System.InvalidOperationException();
            }
            return items[Count() - 1];
        }
        public void SetTop(T value) {
            items[Count() - 1] = value;
        }
        public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
            for (int i = 0; i < Count(); i++) {
                yield return items[i];
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        public void Push(T value) {
            int capacity = Capacity();
            // When the stack is full, capacity doubles, with a minimum of 4. For example, 8 grows
            // to 16, and an array of length 0 becomes 4.
            if (Count() == capacity) {
                System.Array.Resize<T>(ref items, System.Math.Max(capacity * 2, 4));
            }
            items[Count()] = value;
            SetCount(Count() + 1);
        }
        public T Pop() {
            if (Count() == 0) {
                throw new System.InvalidOperationException();
            }
            T value = Peek();
            // The vacated slot is reset to default before the count drops, so no stale value stays
            // above the top.
            SetTop(default(T));
            SetCount(Count() - 1);
            return value;
        }
    }
}
