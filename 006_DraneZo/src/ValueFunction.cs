/*
 * Holds several style-property handlers and small helpers that turn parsed tokens into computed
 * values. ValueFunction, SplitPairFunction and DefaultValueFunction each report a key name, value
 * kind, inheritance flag and initial value, then convert an IMeasurement node into a CssValue3,
 * splitting it with TokenSplitter where needed. Other classes serve nearby subsystems: a
 * character-class scanner for option names, a template element that checks its parent chain, a
 * metafile exporter, an ordered protocol version, a resumable request state machine, a writer that
 * applies fill settings to an image and a type filter. The classes share no state with each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#pragma warning disable 1591


    internal sealed class ValueFunction : PropertyHandlerBase {
        /// <summary>
        /// Key returned by GetKeyName, fixed at construction.
        /// </summary>
        private readonly string name;
        /// <summary>
        /// Last node passed to ComputeValue. It is overwritten on each non-null call and read back
        /// through GetTarget.
        /// </summary>
        private IMeasurement target;
        
        public ValueFunction(System.String name) {
            this.name = name;
        }
        
        internal IMeasurement GetTarget() {
            ValueFunction @this = this;
            return @this.target;
        }
        
        private void SetTarget(IMeasurement value) {
            this.target = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override String GetKeyName() {
            ValueFunction @this = this;
            return @this.name;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override ValueKind2 GetValueType() {
            return ValueKind2.CustomProperty;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsInherited() {
            return true;
        }


        public override CssValue3 GetInitialValue() {
            return null;
        }

        /// <summary>
        /// A null node yields null and leaves the stored target unchanged. Otherwise the node is
        /// stored first, so GetTarget reflects it even when the result is an ExpressionValue.
        /// </summary>
        public override CssValue3 ComputeValue(IMeasurement node, StyleEngine context) {
            if (node == null) return null;
            SetTarget(node);
            // For nodes whose GetInt16 code is one of these three values and whose Floor() is
            // null, the node is wrapped whole as a StyleRule2 and not split. Every other node
            // falls through to token splitting.
            if (node.GetInt16() == 57 || node.GetInt16() == 12 ||node.GetInt16() == 51) {
                if (node.Floor() == null) return new StyleRule2(node);
            }
            // Each token from the split becomes one element of the ExpressionValue, in the order
            // Split returns them.
            IList<IMeasurement> values = TokenSplitter.Split(node);

            return new ExpressionValue((IMeasurement[])System.Linq.Enumerable.ToArray(values));
        }
    }

    internal class ValueMatchRule : ResolvedNode {

        
        /// <summary>
        /// The test is exact double equality between the resolver's resolution and the Option15
        /// setting, so values that differ only by rounding do not match.
        /// </summary>
        public override bool Evaluate(ValueContext function) {
            double resolution = GetResolver().GetResolution();

            return (resolution == function.GetEnvironment().GetSettings().GetValue(TagKind.Option15));
        }
    }

    internal sealed class SplitPairFunction : DependencyResolver {
        [System.Runtime.CompilerServices.SpecialName]
        public override String GetKeyName() {
            return StringDecoder2.GetString(1580679308);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override ValueKind2 GetValueType() {
            return ValueKind2.PairedProperty;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsInherited() {
            return true;
        }

        public override CssValue3 GetInitialValue() {
            return ValueCatalog.Palette.Standard2;
        }

        /// <summary>
        /// Accepts one or two tokens and maps them onto the two keys from GetDependencyKeys. With
        /// one token "a", both keys get "a". With "a b", the first key gets "a" and the second "b".
        /// </summary>
        protected override System.Collections.Generic.Dictionary<String, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine context, IMeasurement node) {
            IList<IMeasurement> values = TokenSplitter.Split(node);
            // A third token is rejected, and the error is built from that token's GetInt16 code,
            // so a value like "a b c" reports on "c".
            if (values.Count > 2) throw PropertyHandlerBase.CreateShort(values[2].GetInt16());

            // Duplicating the only token mutates the list returned by Split, so that list must
            // accept Add.
            if (values.Count == 1) values.Add(values[0]);

            Dictionary<String, IList<IMeasurement>> result = new Dictionary<String, IList<IMeasurement>>();
            result[StringDecoder2.GetString(1580376343)] = new List<IMeasurement>() { values[0] };
            result[StringDecoder2.GetString(1580376105)] = new List<IMeasurement>() { values[1] };
            return result;
        }

        /// <summary>
        /// Returns the same two keys, in the same order, as the entries written by
        /// BuildParameterMap. The two methods must change together.
        /// </summary>
        public override System.Collections.Generic.List<String> GetDependencyKeys() {
            System.Collections.Generic.List<String> result = new System.Collections.Generic.List<String>();
            result.Add(StringDecoder2.GetString(1580376343));
            result.Add(StringDecoder2.GetString(1580376105));
            return result;
        }
    }


    internal sealed class DefaultValueFunction : ResolverBase4 {

        /// <summary>
        /// Keyword table shared by all instances. It is filled once in the static constructor with
        /// a single keyword mapped to the Auto palette value.
        /// </summary>
        private static readonly Registry2<CssValue3> keywords;

        static DefaultValueFunction() {
            keywords = new Registry2<CssValue3>();
            keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override String GetKeyName() {
            return StringDecoder2.GetString(1580378603);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override ValueKind2 GetValueType() {
            return ValueKind2.AutoLengthProperty;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsInherited() {
            return false;
        }

        public override CssValue3 GetInitialValue() {
            return ValueCatalog.Palette.Auto;
        }

        public override Registry2<CssValue3> GetKeywords() {
            return keywords;
        }

        /// <summary>
        /// ParseOptionalValue is tried first, and the base computation runs only when it returns
        /// null. Either result is then checked for sign.
        /// </summary>
        public override CssValue3 ComputeValue(IMeasurement node, StyleEngine context) {
            CssValue3 result = ParseOptionalValue(node, context);
            if (result == null) {
                result = base.ComputeValue(node, context);
            }
            NotSupportedWriter value = result as NotSupportedWriter;
            if (value != null) {
                // Only CssLength and CssLength3 values are checked. A negative float, such as -2
                // in its own primitive type, throws with the value's CSS text, while other
                // NotSupportedWriter values pass through even if negative.
                if (value is CssLength || value is CssLength3) {
                    if (value.GetFloatValue(value.PrimitiveType) < 0) throw CharUtils.DuplicateName(value.CSSText);
                }
            }
            return result;
        }

        /// <summary>
        /// Only the Auto value is handled here. Every other value goes to the base resolver
        /// unchanged.
        /// </summary>
        public override CssValue3 ResolveValue(Element6 node, StyleEngine context, TextBoundary axis, CssStyleDeclaration restriction, CssValue3 value, int index) {
            if (value == ValueCatalog.Palette.Auto) {
                // With the default axis, the layout mode is read from the parent element instead
                // of the node itself. A node without a parent then becomes null and skips the
                // lookup.
                if (node != null && axis == default(TextBoundary)) node = node.ParentElement;
                if (node != null) {
                    CssValue3 precision = context.ComputeValue(node, TextBoundary.Unknown, context.GetPropertyIndex(ValueKind2.LayoutModeProperty));
                    // When the element's computed layout mode is Alternate1 or Alternate2, Auto is
                    // kept as is. Otherwise, and whenever there is no element, Auto resolves to a
                    // zero CssLength3.
                    if (precision == ValueCatalog.Palette.Alternate1 || precision == ValueCatalog.Palette.Alternate2) return value;
                }
                return new CssLength3(0f, 5);
            }
            return base.ResolveValue(node, context, axis, restriction, value, index);
        }
    }

    internal sealed class ArgumentScanner {
    /// <summary>
    /// Scans left to right and returns true at the first '-' only if every earlier character is an
    /// identifier character. The '-' test comes before the identifier test, so '-' counts even if
    /// it is absent from the table. An empty string, a string with no '-', or one with a
    /// non-identifier character before the '-' gives false.
    /// </summary>
    public static bool IsOptionName(System.String text) {
        if (string.IsNullOrEmpty(text)) return false;
        for (int i = 0; i < text.Length; i++) {
            if (text[i].Equals('-')) return true;
            if (!IsIdentifierChar(text[i])) return false;
        }
        return false;
    }

    /// <summary>
    /// Unlike IsOptionName, this needs the '-' to be directly followed by an identifier character.
    /// A trailing '-' or one followed by another character does not match, and scanning then goes
    /// on only if '-' itself is in the identifier table.
    /// </summary>
    public static bool HasOptionPrefix(System.String text) {
        if (string.IsNullOrEmpty(text)) return false;
        for (int i = 0; i < text.Length; i++) {
            if (text[i].Equals('-')) {
                if ((i + 1) < text.Length && IsIdentifierChar(text[i + 1])) return true;
            }
            if (!IsIdentifierChar(text[i])) return false;
        }
        return false;
    }

    /// <summary>
    /// Same test as HasOptionPrefix, but it also reports where the run of identifier characters
    /// after the '-' ends. end is an exclusive index and is -1 on every false result, including
    /// null or empty input.
    /// </summary>
    public static bool HasOptionPrefix(System.String text, out int end) {
        if (string.IsNullOrEmpty(text)) {
            end = -1;
            return false;
        }
        for (int i = 0; i < text.Length; i++) {
            if (text[i].Equals('-')) {
                if ((i + 1) < text.Length && IsIdentifierChar(text[i + 1])) {
                    // Skips the '-' and the identifier character already checked, then extends
                    // over the rest of the run. Example: if positions 0-1 and 3-4 hold identifier
                    // characters, position 2 is '-' and position 5 is not an identifier character,
                    // end becomes 5.
                    i += 2;
                    while ((i < text.Length && IsIdentifierChar(text[i]))) i++;
                    end = i;
                    return true;
                }
            }
            if (!IsIdentifierChar(text[i])) break;
        }
        end = -1;
        return false;
    }

    /// <summary>
    /// Skips the leading run of identifier characters and tests only the first character after it.
    /// Text made entirely of identifier characters, or empty text, gives false.
    /// </summary>
    public static bool IsUpperAfterPrefix(System.String text) {
        if (string.IsNullOrEmpty(text)) return false;
        int i = 0;
        while ((i < text.Length && IsIdentifierChar(text[i]))) i++;
        if (i >= text.Length) return false;
        return char.IsUpper(text[i]);
    }

    /// <summary>
    /// Linear search of PdfUtility.IdentifierChars. The table is indexed at 3 before the loop, so
    /// it must hold at least four entries or every call throws.
    /// </summary>
    private static bool IsIdentifierChar(char character) {
        if (PdfUtility.IdentifierChars[3].Equals(character)) return true;
        for (int i = 0; i < PdfUtility.IdentifierChars.Length; i++) {
            if (PdfUtility.IdentifierChars[i].Equals(character)) return true;
        }
        return false;
    }
}

    internal sealed class TemplateElement : StyleBase {
    /// <summary>
    /// Set once a value for the handled name has been forwarded to the parent. A later repeat of
    /// the specific value checked in HandleEvent then only raises a warning.
    /// </summary>
    private bool valueApplied = false;

    /// <summary>
    /// Registers with the document after the base registration, and Detach removes it after the
    /// base detach, so the document's registry follows the element's attach state.
    /// </summary>
    internal override void RegisterIdentity() {
        base.RegisterIdentity();
        this.GetDocument().RegisterElement(this);
    }

    internal override void Detach() {
        base.Detach();
        this.GetDocument().UnregisterElement(this);
    }

    /// <summary>
    /// Only one attribute name is handled. Events with any other name are ignored without a report.
    /// </summary>
    internal override void HandleEvent(IViewportInfo owner, System.String name, System.String value) {
        if (StringDecoder2.GetString(1580666737).Equals(name)) {
            // For this specific value, nothing happens the first time. After a value has been
            // applied, a warning is reported and the event is dropped.
            if (StringDecoder2.GetString(1580666699).Equals(value)) {
                if (this.valueApplied) {
                    this.ReportWarning(owner, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542234));
                    return;
                }
            } else {
                // Other values are forwarded to the parent only when MatchesAnyKind accepts them.
                // A ValueException from the parent becomes a reported error, and valueApplied is
                // still set afterwards.
                if (this.MatchesAnyKind(name, value)) {
                    try {
						this.parentNode.HandleEvent(owner, name, value);
                    } catch (ValueException) {
                        this.ReportError(owner, this.GetPath(), StringDecoder2.GetString(1580666737), value, StringDecoder2.GetString(1579541450));
                    }
                    this.valueApplied = true;
                    return;
                }
                this.ReportError(owner, name, value);
            }
        }
    }

    /// <summary>
    /// After the child is added, a ChildBuilder that requires a template is checked against the
    /// ancestor chain. Ancestors with kind code 81, the code this class returns, are skipped, and
    /// an error is reported if the first other ancestor is not a StyleBase.
    /// </summary>
    internal override void AddChild(Node10 child) {
        base.AddChild(child);
        if (child is ChildBuilder) {
            if (((ChildBuilder)child).RequiresTemplate()) {
                Node10 ancestor = this.parentNode;
                while ((ancestor.GetKindCode() == 81)) ancestor = ancestor.GetParent();
                if (!(ancestor is StyleBase)) this.ReportError(this.GetOwner(), this.GetElementName(), StringDecoder2.GetString(1580666737), StringDecoder2.GetString(1579521005), StringDecoder2.GetString(1579541450));
            }
        }
    }

    public override System.String GetElementName() {
        return StringDecoder2.GetString(1580693739);
    }

    public override int GetKindCode() {
        return 81;
    }

    public override bool SupportsFlag(int xfaType) {
        return false;
    }
    }

    /// <summary>
    /// The attribute may be placed on any target, repeated, and is not inherited by derived
    /// members.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    internal sealed class ScopeAttribute : System.Attribute {
        
        private ElementKind target;
        
        public ScopeAttribute(ElementKind diff) {
            this.target = diff;
        }
        
        internal ElementKind GetTarget() {
            ScopeAttribute @this = this;

            return @this.target;
        }
        
        internal void SetTarget(ElementKind value) {
            this.target = value;
        }
    }

    internal sealed class MetafileExporter : DrawableElement3 {
        private ImageElement7 image;
        protected override ModeKind GetExportMode() {
            return ModeKind.Default;
        }
        protected override int ComputeFlags() {
            // Keeps every flag from the base and also sets the 65536 bit.
            return base.ComputeFlags() | 65536;
        }

        protected override void WriteContent(StreamTableWriter page) {
            
        }

        protected override void WriteFooter(StreamTableWriter page) {
        }

        /// <summary>
        /// The image always starts at (0, 0) with this element's width and height. It gets its own
        /// MemoryStream, and the rectangle outline is written into that stream right away.
        /// </summary>
        private void CreateImage() {
            image = new ImageElement7(this.layoutHost);
            image.Bounds = new System.Drawing.RectangleF(
                0, 
                0, 
                GetBounds().Width, 
                GetBounds().Height);
            image.ContentStream = new System.IO.MemoryStream();
            DrawableElement3.WriteRectangle(new ContentWriter8(image.ContentStream), image.Bounds);
        }

        /// <summary>
        /// Writes four corner points in the order left-top, right-bottom, left-bottom, right-top.
        /// Each point is written as x, a new line, then y, and the points are separated by fixed
        /// decoded strings.
        /// </summary>
        private static void WriteRectanglePath(ContentWriter8 xmlDoc, System.Drawing.RectangleF pageRectangle) {
            xmlDoc.WriteRaw(StringDecoder2.GetString(1580292429));
            xmlDoc.WriteRaw(pageRectangle.Left);
            xmlDoc.WriteNewLine();
            xmlDoc.WriteRaw(pageRectangle.Top);

            xmlDoc.WriteRaw(StringDecoder2.GetString(1580292422));
            xmlDoc.WriteRaw(pageRectangle.Right);
            xmlDoc.WriteNewLine();
            xmlDoc.WriteRaw(pageRectangle.Bottom);

            xmlDoc.WriteRaw(StringDecoder2.GetString(1580292440));
            xmlDoc.WriteRaw(pageRectangle.Left);
            xmlDoc.WriteNewLine();
            xmlDoc.WriteRaw(pageRectangle.Bottom);

            xmlDoc.WriteRaw(StringDecoder2.GetString(1580292422));
            xmlDoc.WriteRaw(pageRectangle.Right);
            xmlDoc.WriteNewLine();
            xmlDoc.WriteRaw(pageRectangle.Top);
            xmlDoc.WriteRaw(StringDecoder2.GetString(1580292440));
        }
    }

    internal sealed class ProtocolVersion : System.IComparable<ProtocolVersion> {
        private int major;
        private int minor;

        private ProtocolVersion(int a, int b) {
            this.major = a;
            this.minor = b;
        }

        /// <summary>
        /// Shared instances built through Create, one for each version pair.
        /// </summary>
        public static ProtocolVersion Version31 = ProtocolVersion.Create(3, 1);
        public static ProtocolVersion Version310 = ProtocolVersion.Create(3, 10);
        public static ProtocolVersion Version10 = ProtocolVersion.Create(1, 0);

        public static ProtocolVersion Create(int major, int minor) {
            var result = new ProtocolVersion(major, minor);

            return result;
        }

        public int Major() {
            ProtocolVersion @this = this;
            return @this.major;
        }

        public int Minor() {
            ProtocolVersion @this = this;
            return @this.minor;
        }

        /// <summary>
        /// Orders by the packed hash, so the result is a difference and not just -1, 0 or 1.
        /// Example: 3.1 packs to 769 and 3.10 to 778, so comparing 3.1 with 3.10 gives -9.
        /// </summary>
        public int CompareTo(ProtocolVersion other) {
            return this.GetHashCode() - other.GetHashCode();
        }

        /// <summary>
        /// Equal when both major and minor match. A null argument gives false, and the same
        /// reference short-circuits to true.
        /// </summary>
        public bool EqualsVersion(ProtocolVersion other) {
            if ((object)other == null) return false;
            if ((object)this == (object)other) return true;
            return other.major == this.major && other.minor == this.minor;
        }

        public override System.String ToString() {
            // Built from a fixed prefix, the major number, a fixed separator and the minor number.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(StringDecoder2.GetString(1580483546));
            sb.Append(this.major);
            sb.Append(StringDecoder2.GetString(1580483561));
            sb.Append(this.minor);
            return sb.ToString();
        }

        public override bool Equals(object o) {
            return this.EqualsVersion(o as ProtocolVersion);
        }

        /// <summary>
        /// Major is shifted left by 8 bits and ORed with minor. For example, 3.1 gives 3*256 | 1 =
        /// 769.
        /// </summary>
        public override int GetHashCode() {
            return (this.major << 8) | this.minor;
        }

        /// <summary>
        /// Object.Equals returns true for two nulls and false for one null before calling Equals,
        /// so the operators never call EqualsVersion on a null receiver.
        /// </summary>
        public static bool operator ==(ProtocolVersion a, ProtocolVersion b) {
            return System.Object.Equals(a, b);
        }

        public static bool operator !=(ProtocolVersion a, ProtocolVersion b) {
            return !System.Object.Equals(a, b);
        }
    }

    internal sealed class SessionStateHandler : ArrayObject {

        /// <summary>
        /// Lifecycle state. Begin sets Initialized, RunRequest sets Evaluating while a step runs,
        /// and that step then leaves Failed or, when something set it during the step, Deferred.
        /// </summary>
        internal ConditionKind currentState;
        private RenderRequest request;
        private readonly ScriptValue2 expectedParameters;
        private EvalSequence sequence;
        public ScriptValue2 primaryValue;
        public ScriptValue2 errorValue;

        /// <summary>
        /// Must run before Continue or Complete. It creates the request from the host and stores
        /// the evaluation sequence that RunRequest advances.
        /// </summary>
        public ScriptValue2 Begin(EvalSequence parser) {
            RenderRequest expression = this.host.CreateRequest(this);
            this.sequence = parser;
            this.request = expression;
            this.currentState = ConditionKind.Initialized;
            return ScriptValue2.Undefined;
        }

        /// <summary>
        /// Once the handler is Failed, each further call returns a final Undefined result without
        /// evaluating anything.
        /// </summary>
        public ArrayObject Continue(ScriptValue2 expr, ScriptValue2 initParams) {
            ConditionKind state = this.CheckState(initParams);
            if (state == ConditionKind.Failed) {
                return new BindingResolver4(this.host, ScriptValue2.Undefined, CachedBoolean.Final);
            }

            RenderRequest expression = this.request;
            this.host.Prepare();

            this.primaryValue = expr;
            // Reuses the host's current context, while Complete builds a fresh EvaluationContext2.
            EvaluationContext2 visitor = this.host.CurrentContext;

            return this.RunRequest(expression, visitor);
        }

        public ScriptValue2 Complete(GraphicsState6 parse, ScriptValue2 initParams) {
            ConditionKind state = this.CheckState(initParams);
            // Completing while still Initialized, with no step run yet, is treated as finished. A
            // Normal result is returned as final, and any other mode is rethrown through
            // ThrowHelper2.
            if (state == ConditionKind.Initialized) {
                this.currentState = ConditionKind.Failed;
                state = ConditionKind.Failed;
            }
            if (state == ConditionKind.Failed) {
                if (parse.mode == ResultKind2.Normal) return new BindingResolver4(this.host, parse.result, CachedBoolean.Final);
                ThrowHelper2.ThrowWrappedWithCause(this.host, parse.result, default(SourceRange));
            }

            RenderRequest expr = this.request;
            this.host.Prepare();

            // Only one of primaryValue and errorValue is non-null, according to the mode. An
            // exception result is rethrown before any evaluation.
            this.primaryValue = parse.mode == ResultKind2.Normal ? parse.result : null;
            this.errorValue = parse.mode == ResultKind2.Exception ? parse.result : null;
            if (this.errorValue != null) ThrowHelper2.ThrowWrappedWithCause(this.host, this.errorValue, default(SourceRange));

            return this.RunRequest(expr, new EvaluationContext2(this.host));
        }

        /// <summary>
        /// Runs one step of the sequence between BeginRequest and EndRequest. If EvaluateNext
        /// throws, EndRequest is skipped and the state stays Evaluating, so later calls fail the
        /// re-entry check.
        /// </summary>
        private ArrayObject RunRequest(RenderRequest expression, EvaluationContext2 visitor) {
            this.currentState = ConditionKind.Evaluating;
            this.host.BeginRequest(expression);
            GraphicsState6 xmlBind = this.sequence.EvaluateNext(visitor);
            this.host.EndRequest();

            ArrayObject value = null;
            if (xmlBind.mode == ResultKind2.Unresolved) {
                this.currentState = ConditionKind.Failed;
                value = BindingResolver4.Create(this.host, xmlBind.result, CachedBoolean.Final);
            } else if (xmlBind.mode == ResultKind2.Normal) {
                // currentState was Evaluating just before the step, so it is Deferred here only if
                // it was changed during EvaluateNext. Only then is the result pending and the
                // handler left resumable.
                if (this.currentState == ConditionKind.Deferred) {
                    value = BindingResolver4.Create(this.host, xmlBind.result, CachedBoolean.Pending);
                } else {
                    this.currentState = ConditionKind.Failed;
                    value = BindingResolver4.Create(this.host, xmlBind.result, CachedBoolean.Final);
                }
            }

            // An exception result leaves value null and rethrows after the state is marked Failed.
            if (xmlBind.mode == ResultKind2.Exception) {
                this.currentState = ConditionKind.Failed;
                ThrowHelper2.ThrowWrapped(this.host, xmlBind.result, xmlBind);
            }
            return value;
        }

        private ConditionKind CheckState(ScriptValue2 initParams) {
            // The parameters object is compared by reference, so an equal but different object is
            // rejected.
            if ((object)initParams != (object)this.expectedParameters) {
                ThrowHelper2.ThrowNotAllowed(this.host.GetLocation(), StringDecoder2.GetString(1579486767));
            }
            if (this.currentState == ConditionKind.Evaluating) {
                // re-entered
                ThrowHelper2.ThrowNotAllowed(this.host.GetLocation(), StringDecoder2.GetString(1579486937));
            }
            return this.currentState;
        }
    }

    internal sealed class ShapeDataWriter : IContextVisitor {

        private RenderContext6 context;

        private ConfigHolder2 configHolder;

        private SwitchNode switchNode;

        private DualSlotHolder scaleHolder;

        private PaintState2 paintState;

        /// <summary>
        /// A null or empty child list leaves the tag untouched. Otherwise settings are gathered
        /// first, then the points and the transform are applied in that order.
        /// </summary>
        public void WriteElement(ImageFill2 tag, RenderContext6 annot, System.Collections.Generic.List<ChildNode2> forms) {
            if (IsEmpty(forms)) return;
            this.Collect(annot, forms);
            this.ApplyPoints(tag);
            this.ApplyTransform(tag);
        }

        private static bool IsEmpty(System.Collections.Generic.List<ChildNode2> forms) {
            return forms == null || forms.Count == 0;
        }

        /// <summary>
        /// All four settings are cleared before the scan, so nothing carries over from an earlier
        /// call. When several children share a type, the last one wins, and children of none of the
        /// four types are ignored.
        /// </summary>
        private void Collect(RenderContext6 annot, System.Collections.Generic.List<ChildNode2> forms) {
            this.context = annot;
            this.configHolder = null;
            this.switchNode = null;
            this.scaleHolder = null;
            this.paintState = null;
            foreach (ChildNode2 field in forms) {
                ConfigHolder2 m = field as ConfigHolder2;
                if (null != m) {
                    this.configHolder = m;
                } else {
                    SwitchNode n = field as SwitchNode;
                    if (null != n) {
                        this.switchNode = n;
                    } else {
                        DualSlotHolder o = field as DualSlotHolder;
                        if (null != o) {
                            this.scaleHolder = o;
                        } else {
                            PaintState2 p = field as PaintState2;
                            if (null != p) {
                                this.paintState = p;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without a PaintState2, the tag's points are left as they are. Otherwise its primary and
        /// secondary values become exactly two colors, resolved through the context's palette and
        /// layout.
        /// </summary>
        private void ApplyPoints(ImageFill2 tag) {
            if (null == this.paintState) return;
            ColorValue9[] edges = new ColorValue9[]{this.ToColor(this.paintState.GetPrimary()), this.ToColor(this.paintState.GetSecondary())};
            tag.SetPoints(edges);
        }

        private ColorValue9 ToColor(IPathSegments ma) {
            DataSource fe = this.context.GetPalette();
            return ma.Transform(fe, this.context.GetLayout());
        }

        /// <summary>
        /// The format is detected from the tag's current encoding, before any change, so the new
        /// bytes are saved in the same format. Points are cleared only after the ManagedImage has
        /// been built from the tag.
        /// </summary>
        private void ApplyTransform(ImageFill2 tag) {
            ImageKind2 format = ImageUtilities.DetectFormat(tag.EncodeImage());
            using (ManagedImage entry = new ManagedImage(tag, true)) {
                tag.SetPoints(null);
                ClampedPair state = this.CreateClamp();
                entry.Transform(state);

                byte[] value = Encode(entry, format);
                tag.SetData(value);
            }
        }

        private static byte[] Encode(ManagedImage entry, ImageKind2 format) {
            using (MemoryStream memStm = new MemoryStream()) {
                entry.Save7(memStm, format);
                return UtilityHelpers.ReadAllBytes(memStm);
            }
        }

        private ClampedPair CreateClamp() {
            EffectMode field = this.GetMode();
            float offset = this.GetPrimaryScale();
            float size = this.GetSecondaryScale();
            return new ClampedPair(field, offset, size);
        }

        /// <summary>
        /// A ConfigHolder2 takes priority over a SwitchNode, and Default is used when neither was
        /// collected.
        /// </summary>
        private EffectMode GetMode() {
            if (null != this.configHolder) {
                return EffectMode.Configured;
            }
            if (null != this.switchNode) {
                return EffectMode.Alternate;
            }
            return EffectMode.Default;
        }

        /// <summary>
        /// Without a scale holder, both scales default to 0.5, the same value NormalizeScale gives
        /// for an input of 0.
        /// </summary>
        private float GetPrimaryScale() {
            if (null == this.scaleHolder) {
                return 0.5f;
            }
            return NormalizeScale(this.scaleHolder.GetPrimary());
        }

        private float GetSecondaryScale() {
            if (null == this.scaleHolder) {
                return 0.5f;
            }
            return NormalizeScale(this.scaleHolder.GetSecondary());
        }

        /// <summary>
        /// Maps the range -1 to 1 onto 0 to 1. For example, -1 gives 0, 0 gives 0.5 and 1 gives 1.
        /// </summary>
        private static float NormalizeScale(ScaledCoordinate scale) {
            return (((float)scale.GetValue()) + 1) / 2;
        }
    }

    [System.Serializable]
    internal sealed class SerializableTypeFilter : FontSubsetter4 {
        private bool initialized = false;

        /// <summary>
        /// initialized is always false at this point, so the default constructor always sets the
        /// allowed types to ConfigTable alone.
        /// </summary>
        public SerializableTypeFilter() : base() {
            if (this.initialized) return;
            this.InitializeTypes();
            this.initialized = true;
        }

        /// <summary>
        /// This constructor neither calls the base constructor explicitly nor sets allowedTypes, so
        /// instances built through it keep whatever the base leaves there.
        /// </summary>
        public SerializableTypeFilter(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) {
        }

        private void InitializeTypes() {
            this.allowedTypes = new System.Type[]{typeof(ConfigTable)};
        }

        public override System.String GetKindName() {
            return StringDecoder2.GetString(1581228181);
        }

        /// <summary>
        /// Clears the named child table of the root when it exists and does nothing otherwise. The
        /// result is true in both cases.
        /// </summary>
        public override bool Process(ExecutionContext context) {
            ConfigTable content = context.GetRootTable();

            ConfigTable kid = content.GetChildTable(StringDecoder2.GetString(1580228849));
            bool remove = kid != null;
            if (remove) {
                kid.Clear();
            }
            return true;
        }
    }
