/*
 * Most classes here bind script-visible member names to a host type: a static constructor fixes
 * the type, RegisterDefaults registers names with access flags, and some override Create to serve
 * member calls by comparing the decoded name and reading or changing the wrapped value.
 * SizedElement keeps a width, height and culture, reads them from XML and copies them between
 * instances through its AddChild override. ScriptLayoutBuilder places superscript and subscript
 * runs next to items already laid out, shrinking the font and shifting the script glyphs
 * vertically. Every RegisterDefaults in the file registers the two names keyed 1580374556 and
 * 1580917849.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

internal sealed partial class RegistrationBinding : PropertyBindingBase {
    /// <summary>
    /// ComponentType returns the type stored here.
    /// </summary>
    static RegistrationBinding() {
        targetType = typeof(Descriptor2);
    }
    /// <summary>
    /// Registers seven decoded names, each read-write.
    /// </summary>
    public override void RegisterDefaults() {
        Set(StringDecoder2.GetString(1580922658), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580716602), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580434782), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580922675), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580922844), AccessFlags.ReadWrite);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
}
internal sealed partial class SizedElement : ItemContainer {
    /// <summary>
    /// The chained two-argument constructor runs first, zeroing the size and storing the owner, so
    /// the values given here replace those zeros.
    /// </summary>
    internal SizedElement(ConfigEntry2 owner, ResourceRegistry4 registry, float height, float width, string culture = "en-US") : this(owner, registry) {
        this.width = width;
        this.height = height;
        this.culture = culture;
    }
    /// <summary>
    /// AddChild is overridden below to copy width, height and culture from the source rather than
    /// attach it, so this is a copy constructor; CopyChildrenFrom then copies the source's
    /// children.
    /// </summary>
    internal SizedElement(ConfigEntry2 owner, ResourceRegistry4 registry, SizedElement source) : this(owner, registry) {
        AddChild(source);
        CopyChildrenFrom(source, true);
    }
    internal SizedElement(ConfigEntry2 owner, ResourceRegistry4 registry) : base(registry, NodeFlags2.Container) {
        width = 0f;
        height = 0f;
        this.owner = owner;
    }
    /// <summary>
    /// The namespace attribute must be present, because the XmlAttributeCollection indexer returns
    /// null for a missing name and reading Value then throws; an empty value falls back to a
    /// decoded default URI before the prefix is registered with the owner's namespace manager.
    /// </summary>
    internal override void LoadFromXml(XmlElement element) {
        string namespaceUri = element.Attributes[StringDecoder2.GetString(1580712287)].Value;
        owner.GetResources().GetNamespaceManager().AddNamespace(StringDecoder2.GetString(1581242011), !string.IsNullOrEmpty(namespaceUri) ? namespaceUri : StringDecoder2.GetString(1580251880));
        // While the context is locked, a timestamped message carrying the key of the current other
        // stack is logged before and after the load.
        if (context3.GetIsLocked()) {
            SvgParser.LogMessage(string.Concat(DateTime.Now.ToString(), StringDecoder2.GetString(1581242031), context3.GetCurrentOtherStack().Key.ToString(), StringDecoder2.GetString(1581242032)));
        }
        // NotifyStart and NotifyEnd bracket the whole load, and the scope is read before this
        // element's own attributes.
        context3.NotifyStart();
        context3.LoadScopeFromXml(this, element);
        // Width and height become 0 when absent; a null or empty culture becomes a decoded default
        // in the next step.
        width = SvgParser.GetFloatAttribute(element, StringDecoder2.GetString(1580722793), 0f, true);
        height = SvgParser.GetFloatAttribute(element, StringDecoder2.GetString(1580725513), 0f, true);
        culture = SvgParser.GetStringAttribute(element, StringDecoder2.GetString(1580670569), true);
        culture = string.IsNullOrEmpty(culture) ? StringDecoder2.GetString(1580696624) : culture;
        // The base load and the XmlReportReader visit both run after this element's own fields are
        // set.
        base.LoadFromXml(element);
        VisitXml(new XmlReportReader(true), element);
        context3.NotifyEnd();
        if (context3.GetIsLocked()) {
            SvgParser.LogMessage(string.Concat(DateTime.Now.ToString(), StringDecoder2.GetString(1581240645), context3.GetCurrentOtherStack().Key.ToString(), StringDecoder2.GetString(1581242032)));
        }
    }
    /// <summary>
    /// Visits nothing unless the visitor accepts this element; if it does, the base visit runs
    /// first and OnText is called for this element last.
    /// </summary>
    internal override void AcceptVisitor(ContentVisitorBase visitor) {
        if (visitor.ShouldVisitText(this)) {
            base.Visit(visitor);
            visitor.OnText(this);
        }
    }
    internal ConfigEntry2 GetOwner() {
        return owner;
    }
    public float GetWidth() {
        return width;
    }
    public void SetWidth(float value) {
        width = value;
    }
    public float GetHeight() {
        return height;
    }
    public void SetHeight(float value) {
        height = value;
    }
    public string GetCulture() {
        return culture;
    }
    public void SetCulture(string value) {
        culture = value;
    }
    /// <summary>
    /// Hands the context to the owner through AddAction and does no other work.
    /// </summary>
    internal override void Accept(ContextBase context) {
        owner.AddAction(context);
    }
    /// <summary>
    /// Builds a deep copy in the same registry, with no parent and index -1.
    /// </summary>
    public SizedElement Clone() {
        return (SizedElement)Instantiate(true, context3, null, -1);
    }
    /// <summary>
    /// EnsureValid runs before anything is copied; the copy keeps the same owner but uses the given
    /// registry.
    /// </summary>
    internal override ItemContainer Instantiate(bool deep, ResourceRegistry4 registry, ItemContainer parent, int index) {
        EnsureValid();
        SizedElement copy = new SizedElement(owner, registry);
        copy.AddChild(this);
        copy.CopyChildrenFrom(this, true);
        return copy;
    }
    /// <summary>
    /// Copies the three fields from the node and does not attach it; any node that is not a
    /// SizedElement throws InvalidCastException at the cast.
    /// </summary>
    internal override void AddChild(TreeNode4 node) {
        SizedElement source = (SizedElement)node;
        width = source.width;
        height = source.height;
        culture = source.culture;
    }
}
internal sealed partial class ScriptLayoutBuilder : ContentProcessor4 {
    public override bool IsBlockLevel() {
        return false;
    }
    /// <summary>
    /// IsMatch always returns false, so this processor never claims text by matching.
    /// </summary>
    public override bool IsMatch(string text) {
        return false;
    }
    /// <summary>
    /// The script builder must be non-empty, since both its first and last characters are read; a
    /// leading '_' or '^' selects the script path, which lays the run out against the items in
    /// previous and merges the last entry of lines into the new group.
    /// </summary>
    public List<ParseResult> LayoutScript(List<ParseResult> previous, StringBuilder script, List<ParseResult> lines, string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int position) {
        char lastChar = script[script.Length - 1];
        bool isScript = script[0] == '_' || script[0] == '^';
        string rest = text.Substring(position + 1);
        float savedOffsetY = cursor.offsetY;
        int consumed = RtfParser.ReadLeadingSegment(rest, script, true);
        List<ParseResult> leading = new List<ParseResult>();
        List<ParseResult> baseItems = null;
        List<ParseResult> result;
        // When this script does not follow another script, its origin is reset to the cursor; in a
        // chain such as x_a^b the second script keeps the first one's origin, so the two stack at
        // the same x.
        if (isScript) {
            if (!FollowsScript(text, position - 1)) {
                scriptOriginX = cursor.offsetX;
            }
            if (previous.Count != 0) {
                GetScriptBaseline(previous, lastChar);
            }
            baseItems = previous;
            List<ParseResult> context = new List<ParseResult>(leading);
            LayoutUtils.AddShifted(context, baseItems);
            result = LayoutScriptRun(script.ToString(), new FontDescriptor(font), new TextLayoutEngine.LayoutCursor(scriptOriginX, cursor.offsetY), context);
            // Taking the maximum stops a shorter second script from pulling the cursor back: with
            // offsetX 40, origin 30 and span 6, offsetX stays 40, while a span of 15 moves it to
            // 45.
            cursor.offsetX = Math.Max(cursor.offsetX, scriptOriginX + LayoutUtils.GetHorizontalSpan(result));
        } else {
            result = LayoutScriptRun(script.ToString(), new FontDescriptor(font), cursor, leading);
            cursor.offsetX = LayoutUtils.GetBoundary(result, LayoutUtils.BoundaryKind.Right);
        }
        List<ParseResult> group = new List<ParseResult>(leading);
        LayoutUtils.AddShifted(group, result);
        // In the script case lines must be non-empty; its last entry is removed and its items,
        // flattened when it is a LineGroup, join this group so base and script form one line
        // group.
        if (isScript) {
            int lastIndex = lines.Count - 1;
            ParseResult last = lines[lastIndex];
            lines.RemoveAt(lastIndex);
            if (last.GetType() == typeof(TextLayoutEngine.LineGroup)) {
                TextLayoutEngine.LineGroup lineGroup = (TextLayoutEngine.LineGroup)last;
                for (int k = 0; k < lineGroup.GetCount(); k++) {
                    group.Add(lineGroup[k]);
                }
            } else {
                group.Add(last);
            }
        }
        lines.Add(new TextLayoutEngine.LineGroup(group, false));
        // Stores the left edge of this run for the next script in the chain: offsetX 45 with a
        // span of 15 gives an origin of 30.
        scriptOriginX = cursor.offsetX - LayoutUtils.GetHorizontalSpan(result);
        // Restores the vertical offset so shifts made for the script do not carry over to the
        // following text.
        cursor.offsetY = savedOffsetY;
        if (leading.Count != 0) {
            LayoutUtils.AddShifted(result, leading);
        }
        if (baseItems != null) {
            LayoutUtils.AddShifted(result, baseItems);
        }
        // position is passed by value, so the advanced index reaches the caller only through
        // currentDepth.
        position += consumed;
        currentDepth = position;
        return result;
    }
    public override List<ParseResult> LayoutScript(string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int position) {
        return null;
    }
    /// <summary>
    /// Shrinks the size by 3 but not below the tier minimum for the base size; if ClassifyTier
    /// returned 8, a font of 10 would give 8 and a font of 14 would give 11.
    /// </summary>
    internal static float ComputeScriptOffset(float fontSize, float baseSize) {
        fontSize -= 3f;
        float minimum = SizeTier.ClassifyTier(baseSize);
        if (fontSize <= minimum) {
            return minimum;
        }
        return fontSize;
    }
    /// <summary>
    /// Scans backward from start, skipping spaces and counting braces ('}' adds one, '{' takes one
    /// away), until depth returns to zero at a plain character or at the opening brace of a group.
    /// It returns true only when the trimmed text before that point ends in '_' or '^'. For
    /// "x_{ab}^c" with start 5, the scan reaches '{' at index 2, finds '_' before it and returns
    /// true. Reaching index 0 gives false, and a start below zero gives true.
    /// </summary>
    private static bool FollowsScript(string text, int start) {
        bool result = true;
        int depth = 0;
        for (int e = start; e >= 0; e--) {
            switch (text[e]) {
            case ' ':
                continue;
            case '{':
                depth--;
                break;
            case '}':
                depth++;
                break;
            }
            if (depth == 0) {
                string before = text.Substring(0, e).Trim();
                char previousChar = '?';
                if (before.Length > 0) {
                    // The previous character counts only when the stopping index is above 1; at
                    // index 1 it stays '?'.
                    previousChar = e > 1 ? before[before.Length - 1] : '?';
                }
                if (e == 0) {
                    result = false;
                    break;
                }
                if (previousChar == '_' || previousChar == '^') {
                    break;
                }
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// For '^' this returns the lowest bottom boundary, ignoring descent and skipping PolylineShape
    /// items other than the first, which seeds the value and so needs a non-empty list. For '_' it
    /// takes the boundary of the whole list, and any other character throws ArgumentException.
    /// </summary>
    private static float GetScriptBaseline(List<ParseResult> items, char scriptChar) {
        if (scriptChar == '^') {
            float lowest = LayoutUtils.GetBoundary(items[0], LayoutUtils.BoundaryKind.DownWithOutDescent);
            foreach (ParseResult item in items) {
                if (!((object)item is PolylineShape)) {
                    float bottom = LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.DownWithOutDescent);
                    if (bottom > lowest) {
                        lowest = bottom;
                    }
                }
            }
            return lowest;
        }
        if (scriptChar == '_') {
            return LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.DownWithOutDescent);
        }
        throw new ArgumentException(StringDecoder2.GetString(1579465242) + scriptChar + StringDecoder2.GetString(1579506388));
    }
    /// <summary>
    /// Gathers characters up to the first '^' or '_', lays them out at x and appends them to items,
    /// then lays out and returns only the argument of that first marker. The method returns null
    /// when the text has no marker. The font passed in is resized in place, which is why callers
    /// here pass a new FontDescriptor.
    /// </summary>
    private List<ParseResult> LayoutScriptRun(string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, List<ParseResult> items) {
        StringBuilder pending = new StringBuilder();
        BoxLayout placeholder = null;
        float x = cursor.offsetX;
        for (int index = 0; index < text.Length; index++) {
            char ch = text[index];
            if (ch != '^' && ch != '_') {
                pending.Append(ch);
                continue;
            }
            if (pending.Length != 0) {
                TextLayoutEngine.LayoutCursor runCursor = new TextLayoutEngine.LayoutCursor(x, cursor.offsetY);
                List<ParseResult> run = owner.ParseText(pending.ToString(), font, runCursor, true);
                // A superscript after a letter gets an extra gap of 3 × fontSize / 30, which is 1
                // unit at size 10 and 3 at size 30.
                if (ch == '^') {
                    if (char.IsLetter(pending.ToString()[pending.ToString().Length - 1])) {
                        runCursor.offsetX += 3f * font.GetFontSize() / 30f;
                    }
                }
                x = runCursor.offsetX;
                pending.Remove(0, pending.Length);
                LayoutUtils.AddShifted(items, run);
            } else {
                // With no text before the marker, a styled placeholder at x becomes the reference
                // box for the vertical shift.
                placeholder = LayoutUtils.CreateStyledItem(x, cursor.offsetY, font);
            }
            float size = ComputeScriptOffset(font.GetFontSize(), owner.GetFontSize());
            font.SetFontSize(size);
            // The native font is rebuilt after the size change so the argument is measured at the
            // reduced size.
            font.CreateNativeFont();
            StringBuilder argument = new StringBuilder();
            RtfParser.ReadLeadingSegment(text.Substring(index + 1), argument, false);
            List<ParseResult> scriptItems = owner.ParseText(argument.ToString(), font, new TextLayoutEngine.LayoutCursor(x, cursor.offsetY), false);
            if (ch == '^') {
                // The reference top comes from the laid-out items when there are any, otherwise
                // from the placeholder, and otherwise from the cursor's y.
                float top = items.Count > 0 ? LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.UpLogical) : placeholder == null ? cursor.offsetY : LayoutUtils.GetBoundary((ParseResult)placeholder, LayoutUtils.BoundaryKind.UpLogical);
                float shift = LayoutUtils.GetBoundary(scriptItems, LayoutUtils.BoundaryKind.DownWithOutDescent) - top;
                // At size 9, |9 − 7| × 1.5 = 3 stays under the cap of 4, so adjust = 4.5 − 1.5 =
                // 3; moving down by −shift raises the script until its bottom sits that far below
                // the base top.
                float adjust = size / 2f - (float)(Math.Min(4d, 1.5 * Math.Abs(size - 7f)) / 2d);
                shift -= adjust;
                LayoutUtils.MoveDown(scriptItems, -shift);
            } else {
                float scriptTop = LayoutUtils.GetBoundary(scriptItems, LayoutUtils.BoundaryKind.UpLogical);
                // The subscript top is aligned to the base bottom and then offset by −size/2 + 0.5
                // + min(5, size − 5)/2; at size 9 this is −4.5 + 0.5 + 2 = −2.
                float shift = (items.Count > 0 ? LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.DownWithOutDescent) : placeholder == null ? cursor.offsetY : LayoutUtils.GetBoundary((ParseResult)placeholder, LayoutUtils.BoundaryKind.DownWithOutDescent)) - scriptTop - size / 2f + (0.5f + Math.Min(5f, size - 5f) / 2f);
                LayoutUtils.MoveDown(scriptItems, shift);
            }
            return scriptItems;
        }
        return null;
    }
}
internal sealed partial class DefaultBindings : ScriptInclude {
    /// <summary>
    /// Creates a new BindingSet once, when the type is first used.
    /// </summary>
    static DefaultBindings() {
        bindingSet = new BindingSet();
    }
}
internal sealed partial class ValueFunctionResolver : FieldCollector2 {
    static ValueFunctionResolver() {
        targetType = typeof(DecimalFieldValue);
    }
    /// <summary>
    /// Registers four decoded names, each read-write.
    /// </summary>
    public override void RegisterDefaults() {
        Set(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580704460), AccessFlags.ReadWrite);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
    /// <summary>
    /// Dispatches on the first decoded name that matches: getters return a value, while setters
    /// change the field and then return the base result. Only two getters check for a null field;
    /// every other branch needs a non-null field, and each setter needs args[0]. An unknown name
    /// throws ScriptException.
    /// </summary>
    protected override Operand Create(string name, Operand target, Operand[] args) {
        DecimalFieldValue field = (DecimalFieldValue)target.GetValue();
        if (name == StringDecoder2.GetString(1579561184)) {
            if (field == null) {
                return GetNullValue();
            }
            // Going through double rounds decimals that have more significant digits than a double
            // keeps.
            return ResolveDouble((double)field.GetValue().Value);
        }
        if (name == StringDecoder2.GetString(1579561100)) {
            field.SetValue((decimal)args[0].AsDouble());
            return base.Create(name, target, args);
        }
        if (name == StringDecoder2.GetString(1579561112)) {
            return ResolveByName(field.GetFormat());
        }
        if (name == StringDecoder2.GetString(1579561134)) {
            field.SetFormat(args[0].ToString());
            return base.Create(name, target, args);
        }
        if (name == StringDecoder2.GetString(1579561148)) {
            return ResolveByName(field.GetPattern());
        }
        if (name == StringDecoder2.GetString(1579561806)) {
            field.SetPattern(args[0].ToString());
            return base.Create(name, target, args);
        }
        if (name == StringDecoder2.GetString(1581204329)) {
            if (field == null) {
                return GetNullValue();
            }
            // The string form uses the invariant culture, so the decimal separator is always '.'.
            return ResolveByName(field.GetValue().Value.ToString(CultureInfo.InvariantCulture));
        }
        if (name == StringDecoder2.GetString(1581204345)) {
            // NumberStyles.Any with the invariant culture accepts thousands separators, so
            // "1,234.5" sets 1234.5.
            field.SetValue(decimal.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture));
            return base.Create(name, target, args);
        }
        throw new ScriptException(StringDecoder2.GetString(1579561816));
    }
}
internal sealed partial class ItemBinding : FunctionBase2 {
    /// <summary>
    /// SetContext must run before contextBinding is built, because that binding wraps GetContext();
    /// the context descriptor receives this instance, and the fallback binding is hidden and holds
    /// the number one.
    /// </summary>
    internal ItemBinding(Context6 context, ContextState state, FunctionPrototype prototype, ObjectPrototype objectPrototype) : base(context, state, defaultKey) {
        hostScope = prototype;
        SetContext(new ColumnFilterDescriptor(context, state, this, objectPrototype));
        fallbackBinding = new ValueDescriptor((ScriptValue2)CachedNumber.One, BindingFlags2.Hidden);
        contextBinding = new ValueDescriptor((ScriptValue2)GetContext(), BindingFlags2.ReadOnly | BindingFlags2.DontEnum | BindingFlags2.DontDelete);
    }
    /// <summary>
    /// The default key is interned once and passed to every instance's base constructor.
    /// </summary>
    static ItemBinding() {
        defaultKey = new InternedText(StringDecoder2.GetString(1580888184));
    }
    internal ColumnFilterDescriptor GetContext() {
        return context;
    }
    private void SetContext(ColumnFilterDescriptor value) {
        context = value;
    }
    /// <summary>
    /// Returns false when there are no arguments; otherwise only the first argument is converted to
    /// a boolean.
    /// </summary>
    public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] args) {
        if (args.Length == 0) {
            return (ScriptValue2)false;
        }
        return (ScriptValue2)Checks.ToBoolean(args[0]);
    }
    /// <summary>
    /// The new value's host scope is this binding's context descriptor.
    /// </summary>
    public TypedValue2 CreateBinding(CachedBoolean flag) {
        TypedValue2 binding = new TypedValue2(GetRuntime(), flag);
        binding.hostScope = GetContext();
        return binding;
    }
    [Serializable]
    private sealed partial class LqiFactory {
        /// <summary>
        /// Instance is created once, when LqiFactory is first used.
        /// </summary>
        static LqiFactory() {
            Instance = new ItemBinding.LqiFactory();
        }
        internal TypedValue2 Create(Context6 context, ContextState state, CachedBoolean flag) {
            return new TypedValue2(context, flag);
        }
    }
    private static class ContextAccessor {
        /// <summary>
        /// Reads the context through the factory's content service.
        /// </summary>
        public static ArrayObject GetContext(ServiceFactory4 factory) {
            return factory.GetContentService().GetContext();
        }
    }
}
internal sealed partial class ActionBindings2 : PropertyBindingBase {
    static ActionBindings2() {
        targetType = typeof(ReportItem);
    }
    /// <summary>
    /// Seven inherited names are removed before the new ones are registered; two names are
    /// read-only. Create still compares against two of the removed keys.
    /// </summary>
    public override void RegisterDefaults() {
        Remove(StringDecoder2.GetString(1579561949));
        Remove(StringDecoder2.GetString(1579561939));
        Remove(StringDecoder2.GetString(1579561955));
        Remove(StringDecoder2.GetString(1579561970));
        Remove(StringDecoder2.GetString(1579561886));
        Remove(StringDecoder2.GetString(1579561902));
        Remove(StringDecoder2.GetString(1579561909));
        Set(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580226314), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580461374), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917150), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580435705), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580435981), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580460464), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1581207315), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561542), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561558), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561570), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719636), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580922254), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917577), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580919191), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561772), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917596), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917585), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917610), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917631), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561481), AccessFlags.Read);
        Set(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561825), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580455751), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561781), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580674922), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719115), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719855), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719866), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561825), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561493), AccessFlags.Read);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
    /// <summary>
    /// Each branch compares the decoded name; names that match no branch go to the base Create.
    /// </summary>
    protected override Operand Create(string name, Operand target, Operand[] args) {
        ReportItem item = (ReportItem)target.GetValue();
        if (name == StringDecoder2.GetString(1579561184) || name == StringDecoder2.GetString(1579561846)) {
            if (item.ResolveText() != null) {
                return ResolveByName(item.ResolveText());
            }
            return GetNullValue();
        }
        // A null argument removes the value child only when text resolves. Otherwise any existing
        // value child is removed first, and the new text is set unless the argument equals a
        // decoded sentinel string.
        if (name == StringDecoder2.GetString(1579561100) || name == StringDecoder2.GetString(1579561731)) {
            if (args[0].GetValue() == null) {
                if (item.ResolveText() != null) {
                    item.GetChildren().RemoveAt(item.GetChildren().IndexOfKey(ValueElement.GetTypeKey()));
                }
            } else {
                if (item.FindChild(ValueElement.GetTypeKey()) != null) {
                    item.GetChildren().RemoveAt(item.GetChildren().IndexOfKey(ValueElement.GetTypeKey()));
                }
                if (args[0].ToString() != StringDecoder2.GetString(1580384108)) {
                    item.SetText(args[0].ToString());
                }
            }
            return GetEmptyValue();
        }
        // Returns the path of the nearest ancestor sheet, or the empty value when the item has
        // none.
        if (name == StringDecoder2.GetString(1579561512)) {
            DrawingElement sheet = item.FindAncestorSheet();
            if (sheet != null) {
                StringBuilder path = new StringBuilder();
                TreeNode3.AppendPath((ElementBase8)sheet, path);
                return ResolveByName(path.ToString());
            }
            return GetEmptyValue();
        }
        if (name == StringDecoder2.GetString(1579561955)) {
            item.ClearItems();
            return GetEmptyValue();
        }
        if (name == StringDecoder2.GetString(1579561949)) {
            // A single argument uses a decoded default for the second value passed to
            // InitializeRows.
            item.InitializeRows(args[0].ToString(), args.Length == 1 ? StringDecoder2.GetString(1580706615) : args[1].ToString());
            return GetEmptyValue();
        }
        if (name == StringDecoder2.GetString(1579561520)) {
            return ResolveBool(item.IsEmpty());
        }
        return base.Create(name, target, args);
    }
}
internal sealed partial class PreviewBindings : PropertyBindingBase {
    static PreviewBindings() {
        targetType = typeof(PropertyKindDescriptor);
    }
    /// <summary>
    /// Registers three decoded names, each read-write.
    /// </summary>
    public override void RegisterDefaults() {
        Set(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
}
internal sealed partial class CrpBindings : PropertyBindingBase {
    static CrpBindings() {
        targetType = typeof(SelectionInfo);
    }
    /// <summary>
    /// Registers five decoded names, each read-write.
    /// </summary>
    public override void RegisterDefaults() {
        Set(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580688899), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580455080), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
}
internal sealed partial class IhBindings : PropertyBindingBase {
    static IhBindings() {
        targetType = typeof(IhElement);
    }
    /// <summary>
    /// Registers five decoded names, each read-write.
    /// </summary>
    public override void RegisterDefaults() {
        Set(StringDecoder2.GetString(1580917030), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580440014), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917047), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
}
internal sealed partial class RcgBindings : PropertyBindingBase {
    static RcgBindings() {
        targetType = typeof(SettingsReader2);
    }
    /// <summary>
    /// Registers six decoded names, each read-write.
    /// </summary>
    public override void RegisterDefaults() {
        Set(StringDecoder2.GetString(1580917616), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580455509), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580916940), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
}
internal sealed partial class KqkBindings : PropertyBindingBase {
    static KqkBindings() {
        targetType = typeof(TextBoxShape);
    }
    public override void RegisterDefaults() {
        Set(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917150), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580460464), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719636), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580922254), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917577), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917596), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917585), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917610), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917631), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561825), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580455751), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580674922), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719115), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719855), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580719866), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1579561825), AccessFlags.ReadWrite);
    }
    public override Type ComponentType() {
        return targetType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ObjectType;
    }
    /// <summary>
    /// Both name pairs act on the shape's text: the getters return null when there is no text, and
    /// the setters store args[0] as a string without a null check, then return the empty value.
    /// </summary>
    protected override Operand Create(string name, Operand target, Operand[] args) {
        TextBoxShape shape = (TextBoxShape)target.GetValue();
        if (name == StringDecoder2.GetString(1579561184) || name == StringDecoder2.GetString(1579561846)) {
            if (shape.GetText2() != null) {
                return ResolveByName(shape.GetText2());
            }
            return GetNullValue();
        }
        if (name == StringDecoder2.GetString(1579561100) || name == StringDecoder2.GetString(1579561731)) {
            shape.SetText(args[0].ToString());
            return GetEmptyValue();
        }
        return base.Create(name, target, args);
    }
}
