/*
 * Turns script, style and event data into engine objects. PageRenderer5 tracks a nesting depth and
 * a current ProfileReport frame, and forwards writes to its host's writer. It also exposes its
 * members to dynamic lookup by numeric hash. TextSanitizer rewrites and detects a fixed set of
 * reserved substrings. ShapeFactory turns an element's transform list into a path object and lays
 * out paired page entries, while AxisRangeResolver settles a start, end and span from two style
 * sources. FocusEvent builds focus-related DOM events, with the related target carried in the init
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Renderer bound to one ScriptContext4. AddNode must run before AddTransform or AddElement, since
/// those use Frame, which only AddNode or SetMember assigns.
/// </summary>
internal sealed class PageRenderer5 : ResolverBase {
    public ScriptContext4 Host;
    public ProfileReport Frame;
    public int Depth;
    public PageRenderer5(ScriptContext4 host) : base(default(Handle3)) {
        // Construction goes through the static InitializeHost, so Depth is reset and the base
        // initialised before Host is stored.
        InitializeHost(this, host);
    }
    protected static void InitializeHost(PageRenderer5 renderer, ScriptContext4 host) {
        renderer.Depth = 0;
        ResolverBase.InitializeBase(renderer);
        renderer.Host = host;
    }
    public override void AddBookmark(ComponentState state) {
    }
    /// <summary>
    /// Only glyphs without a source are recorded, one level deeper than the current Depth; at Depth
    /// 2 the glyph is recorded at level 3.
    /// </summary>
    public override void AddTransform(Glyph2 glyph) {
        if (!glyph.HasSource) {
            Frame.Record(Depth + 1, glyph);
        }
    }
    public override void SetTag(object value) {
        Host.Writer.WriteDeclaration(value);
    }
    public override void SetStyle(Owner2 owner) {
        Host.Writer.WriteVariable(owner);
    }
    public override void AddAnnotation(ColorMatchOption option) {
        Host.Writer.WriteMember(option.GetName());
    }
    public override void SetProperty(object value, DynamicArray<object> arguments) {
        Host.Writer.WriteArgument(value, arguments);
    }
    public override void SetValue(object value) {
        Host.Writer.WriteParameter(value);
    }
    /// <summary>
    /// Each node replaces Frame with a fresh entry from the host, so later AddElement and
    /// AddTransform calls go to the newest frame only.
    /// </summary>
    public override void AddNode(GridLayout3 layout) {
        Frame = Host.AddEntry();
        Frame.AssignPages(layout.Pages);
    }
    /// <summary>
    /// Depth only grows here, for a non-null visible layout. Nothing in this class decreases it,
    /// except a script write through the 305494722 hash.
    /// </summary>
    public override void AddShape(PageLayout5 layout) {
        if (layout != null && layout.IsVisible) {
            Depth++;
        }
    }
    public override void AddElement(RouteGroup group) {
        Frame.AddGroup(group);
    }
    /// <summary>
    /// Hash 305494722 is the Depth slot. A write truncates toward zero through the int cast, so 3.9
    /// stores 3 and -1.5 stores -1, while the untruncated value is still returned.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int hash, double value, bool flag) {
        if (hash == 305494722) {
            Depth = (int)value;
            return value;
        }
        return base.GetDoubleWithFlag(name, hash, value, flag);
    }
    /// <summary>
    /// Dynamic writes dispatch on the hash, not the name. 305494722 sets Depth, 2082464415 sets
    /// Frame and 454225691 sets Host, and every other hash falls through to the base. The casts
    /// throw if a script passes an object of the wrong type.
    /// </summary>
    public override object SetMember(string name, int hash, object value, bool flag) {
        switch (hash) {
        case 305494722:
            Depth = StringOps.ToInt32(value);
            return value;
        case 2082464415:
            Frame = (ProfileReport)value;
            return value;
        case 454225691:
            Host = (ScriptContext4)value;
            return value;
        default:
            return base.SetMember(name, hash, value, flag);
        }
    }
    /// <summary>
    /// Dynamic reads: the three data hashes return Depth, Frame or Host directly. Each other listed
    /// hash returns a TargetMethodBinding pairing this renderer with a decoded name and the same
    /// hash, so a script gets a callable bound to this instance.
    /// </summary>
    public override object GetFlags(string name, int hash, bool option1, bool option2, bool option3) {
        switch (hash) {
        case 2090445131:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440735), 2090445131);
        case 1398426177:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440791), 1398426177);
        case 700686408:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440800), 700686408);
        case 1954212302:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394334), 1954212302);
        case 1590514682:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394407), 1590514682);
        case 793602689:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394347), 793602689);
        case 2082464415:
            return Frame;
        case 644708356:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394419), 644708356);
        case 533615005:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394457), 533615005);
        case 454225691:
            return Host;
        case 275176815:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394512), 275176815);
        case 305494722:
            return Depth;
        case 424326544:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394356), 424326544);
        default:
            return base.GetFlags(name, hash, option1, option2, option3);
        }
    }
    /// <summary>
    /// Numeric read path for the same Depth hash as GetDoubleWithFlag; other hashes are left to the
    /// base.
    /// </summary>
    public override double GetNumberWithFlags(string name, int hash, bool option1, bool option2) {
        if (hash == 305494722) {
            return Depth;
        }
        return base.GetNumberWithFlags(name, hash, option1, option2);
    }
    /// <summary>
    /// Appends three decoded names before the base adds its own, so these come first in the list.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names) {
        names.Add(StringDecoder2.GetString(1579393256));
        names.Add(StringDecoder2.GetString(1579393268));
        names.Add(StringDecoder2.GetString(1580720089));
        base.SetHandler(names);
    }
}

/// <summary>
/// Prefix and Suffix are assigned once in the static constructor and shared by every instance and
/// by both static methods.
/// </summary>
internal sealed class TextSanitizer : DynamicMemberBase {
    public static string Prefix;
    public static string Suffix;
    static TextSanitizer() {
        Prefix = StringDecoder2.GetString(1580726296);
        Suffix = StringDecoder2.GetString(1579423403);
    }
    public TextSanitizer() {
        Setup(this);
    }
    protected static void Setup(TextSanitizer sanitizer) {
    }
    public static string Normalize(string text) {
        // Seven rewrite steps, each SplitText(text, search).Format(replacement), run from the
        // innermost call outward. The five decoded pairs come first, then Prefix is given an empty
        // replacement, then Suffix. Changing the nesting changes the order, so a later step sees
        // what earlier ones produced.
        return StringFunctions.SplitText(StringFunctions.SplitText(StringFunctions.SplitText(StringFunctions.SplitText(StringFunctions.SplitText(StringFunctions.SplitText(StringFunctions.SplitText(text, StringDecoder2.GetString(1580707030)).Format(StringDecoder2.GetString(1580669167)), StringDecoder2.GetString(1580700880)).Format(StringDecoder2.GetString(1580633887)), StringDecoder2.GetString(1580704890)).Format(StringDecoder2.GetString(1580633874)), StringDecoder2.GetString(1580706472)).Format(StringDecoder2.GetString(1580669172)), StringDecoder2.GetString(1580706448)).Format(StringDecoder2.GetString(1580669155)), Prefix).Format(string.Empty), Suffix).Format(StringDecoder2.GetString(1580706615));
    }
    /// <summary>
    /// True when the text contains any of the search strings of Normalize's first six steps, Prefix
    /// included; Suffix is not checked.
    /// </summary>
    public static bool IsReserved(string text) {
        return TextUtilities.ContainsCharacter(text, StringDecoder2.GetString(1580706472))
            || TextUtilities.ContainsCharacter(text, StringDecoder2.GetString(1580706448))
            || TextUtilities.ContainsCharacter(text, StringDecoder2.GetString(1580707030))
            || TextUtilities.ContainsCharacter(text, StringDecoder2.GetString(1580700880))
            || TextUtilities.ContainsCharacter(text, StringDecoder2.GetString(1580704890))
            || TextUtilities.ContainsCharacter(text, Prefix);
    }
}

internal sealed class ShapeFactory {
    /// <summary>
    /// Returns null when the style has no transform or the element is a CommentWrapper; otherwise
    /// the built path is also handed to the element through Atlas. Translate-type entries call
    /// CurveTo, so the opening CurveTo with the origin and the closing one with its negation
    /// bracket all transform steps around that origin.
    /// </summary>
    public static IPathBuilder4 BuildPath(IPropertySet element, IGraphicsFactory graphics) {
        if (!element.Style().HasTransform() || element is CommentWrapper) {
            return null;
        }
        CssValue stretch = element.Stretch();
        CssValue offset = element.Offset();
        // The X origin is Pivot plus the style's origin length resolved against Stretch, and the Y
        // origin is Margin plus the style's origin resolved against Offset. Translate lengths are
        // resolved against the same two values.
        float originX = (float)(element.Pivot() + FilterLengthExtensions.ResolveLength(element.Style().GetTransformOriginX(), stretch));
        float originY = (float)(element.Margin() + FilterLengthExtensions.ResolveLength(element.Style().GetTransformOriginY(), offset));
        IPathBuilder4 path = graphics.GetMatrix();
        path.CurveTo(originX, originY);
        foreach (CompositeKey6 transform in element.Style().GetTransforms()) {
            switch (transform.GetPart()) {
            case CompositeKey6.KeyPart.ScaleX:
                path.LineTo((float)transform.GetItems()[0], 1f);
                break;
            case CompositeKey6.KeyPart.ScaleY:
                path.LineTo(1f, (float)transform.GetItems()[0]);
                break;
            // A single scale value is used for both axes, so scale(2) passes (2, 2); a second
            // value overrides only Y.
            case CompositeKey6.KeyPart.Scale: {
                CssValue[] values = transform.GetItems();
                CssValue scaleX = values[0];
                CssValue scaleY = scaleX;
                if (values.Length > 1) {
                    scaleY = values[1];
                }
                path.LineTo((float)scaleX, (float)scaleY);
                break;
            }
            case CompositeKey6.KeyPart.Rotate:
                path.Rotate((float)transform.GetItems()[0]);
                break;
            // Translate with one value moves X only, with Y left at 0.
            case CompositeKey6.KeyPart.Translate: {
                CssValue[] values = transform.GetItems();
                float x = (float)FilterLengthExtensions.ResolveLength(values[0], stretch);
                float y = 0f;
                if (values.Length > 1) {
                    y = (float)FilterLengthExtensions.ResolveLength(values[1], offset);
                }
                path.CurveTo(x, y);
                break;
            }
            case CompositeKey6.KeyPart.TranslateX: {
                float x = (float)FilterLengthExtensions.ResolveLength(transform.GetItems()[0], stretch);
                path.CurveTo(x, 0f);
                break;
            }
            case CompositeKey6.KeyPart.TranslateY: {
                float y = (float)FilterLengthExtensions.ResolveLength(transform.GetItems()[0], offset);
                path.CurveTo(0f, y);
                break;
            }
            case CompositeKey6.KeyPart.SkewX:
                // The angle is treated as degrees, converted to radians and passed through tan for
                // the shear term; 45 gives about 1, so the matrix is (1, 0, 1, 1, 0, 0).
                path.AppendPath(graphics.SetMatrix(1f, 0f, (float)Math.Tan((float)transform.GetItems()[0] * Math.PI / 180d), 1f, 0f, 0f));
                break;
            case CompositeKey6.KeyPart.SkewY:
                path.AppendPath(graphics.SetMatrix(1f, (float)Math.Tan((float)transform.GetItems()[0] * Math.PI / 180d), 0f, 1f, 0f, 0f));
                break;
            // skewX fills the third matrix slot and skewY the second, matching the SkewX and SkewY
            // cases; a missing second angle leaves Y unsheared.
            case CompositeKey6.KeyPart.Skew: {
                float skewX = (float)Math.Tan((float)transform.GetItems()[0] * Math.PI / 180d);
                float skewY = 0f;
                if (transform.GetItems().Length > 1) {
                    skewY = (float)Math.Tan((float)transform.GetItems()[1] * Math.PI / 180d);
                }
                path.AppendPath(graphics.SetMatrix(1f, skewY, skewX, 1f, 0f, 0f));
                break;
            }
            // Passes the six items in order and needs at least six, or indexing throws.
            case CompositeKey6.KeyPart.Matrix: {
                CssValue[] values = transform.GetItems();
                path.AppendPath(graphics.SetMatrix((float)values[0], (float)values[1], (float)values[2], (float)values[3], (float)values[4], (float)values[5]));
                break;
            }
            case CompositeKey6.KeyPart.Translate3d: {
                CssValue[] values = transform.GetItems();
                float x = (float)FilterLengthExtensions.ResolveLength(values[0], stretch);
                float y = 0f;
                if (values.Length > 1) {
                    y = (float)FilterLengthExtensions.ResolveLength(values[1], offset);
                }
                path.CurveTo(x, y);
                if (values.Length > 2) {
                    values[2].GetFloatValue();
                }
                break;
            }
            // These kinds and any unlisted kind leave the path unchanged.
            case CompositeKey6.KeyPart.ScaleZ:
            case CompositeKey6.KeyPart.TranslateZ:
            case CompositeKey6.KeyPart.Perspective:
            default:
                break;
            }
        }
        path.CurveTo(-originX, -originY);
        element.Atlas(path);
        return path;
    }
    /// <summary>
    /// Resets layout.Results, then builds one TextLayoutContext and appends it only after
    /// LoadGlyphs has run.
    /// </summary>
    public static void AddShape(DomDocument document, TextLayoutEngine3 layout, IPropertySet element, PlotSurface surface) {
        layout.Results = new List<TextLayoutContext>();
        bool isRightPage;
        // Right forces a right page and Left a left one. Recto is right only for Ltr direction,
        // and Verso is right only for Rtl. Any other break type falls back to the Ltr test.
        BreakType breakType = element.Style().GetBreakBefore();
        if (breakType == BreakType.Right) {
            isRightPage = true;
        } else if (breakType == BreakType.Left) {
            isRightPage = false;
        } else if (breakType == BreakType.Recto) {
            isRightPage = element.Style().GetDirection() == Alignment7.Ltr;
        } else if (breakType == BreakType.Verso) {
            isRightPage = element.Style().GetDirection() == Alignment7.Rtl;
        } else {
            isRightPage = element.Style().GetDirection() == Alignment7.Ltr;
        }
        SourceReference source = new SourceReference(ValueCatalog.Palette.Default, element.Label().Item1);
        RevisionHistory history = new RevisionHistory();
        // The history gets one named revision and one single-step path, both under the same
        // decoded key.
        history.namedRevisions[StringDecoder2.GetString(1580669776)] = System.Linq.Enumerable.ToList(new int[1]);
        history.pathHistory.Add(System.Linq.Enumerable.ToList(new string[] { StringDecoder2.GetString(1580669776) }));
        FeatureFlags2 flags = new FeatureFlags2(false, false);
        TextLayoutContext context = new TextLayoutContext(null, source, isRightPage, history, flags);
        NodeOptions owner = element.Style().Clone();
        IPageList[] pages = new IPageList[3];
        // Each entry is built with the shared cloned style. The right flag picks which of two
        // decoded labels the request carries, and the third flag marks the entry as first.
        Func<int, bool, bool, IPageList> makeEntry = (index, right, first) => LayoutHelpers2.BuildStyledItem(document, element, 1, surface, layout, right, new RequestOptions(right ? StringDecoder2.GetString(1580719903) : StringDecoder2.GetString(1580725851), false, first, string.Empty), owner);
        // Three entries alternate sides: the first and third use isRightPage and are marked first,
        // while the middle one uses the opposite side and is not.
        pages[0] = makeEntry(1, isRightPage, true);
        pages[1] = makeEntry(2, !isRightPage, false);
        pages[2] = makeEntry(3, isRightPage, true);
        layout.LoadGlyphs(surface.GetFooter().GetContent(), pages);
        layout.Results.Add(context);
    }
}

/// <summary>
/// Keeps the two source style sets untouched and works on clones of them; step starts as Inherit
/// until ResolveRange sets a span.
/// </summary>
internal sealed class AxisRangeResolver {
    private CssValue step;
    private StyleSet firstSource;
    private StyleSet secondSource;
    private StyleSet firstValue;
    private StyleSet secondValue;
    public AxisRangeResolver(StyleSet first, StyleSet second) {
        SetFirstSource(first);
        SetSecondSource(second);
        step = CssValue.Inherit;
        SetFirstValue(first.Clone());
        SetSecondValue(second.Clone());
    }
    internal StyleSet GetFirstSource() {
        return firstSource;
    }
    private void SetFirstSource(StyleSet value) {
        firstSource = value;
    }
    internal StyleSet GetSecondSource() {
        return secondSource;
    }
    private void SetSecondSource(StyleSet value) {
        secondSource = value;
    }
    internal StyleSet GetFirstValue() {
        return firstValue;
    }
    private void SetFirstValue(StyleSet value) {
        firstValue = value;
    }
    internal StyleSet GetSecondValue() {
        return secondValue;
    }
    private void SetSecondValue(StyleSet value) {
        secondValue = value;
    }
    internal int GetFirstValueInt() {
        return GetFirstValue().GetKind().GetIntValue();
    }
    internal void SetFirstValueInt(int value) {
        GetFirstValue().SetKind((CssValue)value);
    }
    internal int GetSecondValueInt() {
        return GetSecondValue().GetKind().GetIntValue();
    }
    internal void SetSecondValueInt(int value) {
        GetSecondValue().SetKind((CssValue)value);
    }
    /// <summary>
    /// With both working values set, the step is their difference, otherwise the stored step.
    /// Results of zero or less become 1, so values 2 and 5 give 3, while 5 and 5 give 1.
    /// </summary>
    internal int ComputeStep() {
        int result = step.GetIntValue();
        if (!GetFirstValue().GetKind().IsInherit()) {
            if (!GetSecondValue().GetKind().IsInherit()) {
                result = GetSecondValue().GetKind().GetIntValue() - GetFirstValue().GetKind().GetIntValue();
            }
        }
        if (result > 0) {
            return result;
        }
        return 1;
    }
    /// <summary>
    /// True only when both working values are set.
    /// </summary>
    internal bool IsFirstOpen() {
        if (!GetFirstValue().GetKind().IsInherit()) {
            return !GetSecondValue().GetKind().IsInherit();
        }
        return false;
    }
    /// <summary>
    /// False only when both working values are Inherit.
    /// </summary>
    internal bool IsSecondOpen() {
        if (GetFirstValue().GetKind().IsInherit()) {
            return !GetSecondValue().GetKind().IsInherit();
        }
        return true;
    }
    /// <summary>
    /// The width is read before the first value is overwritten, so the distance is kept: values 2
    /// and 5 with SetStart(7) become 7 and 10.
    /// </summary>
    public void SetStart(int start) {
        int width = ComputeStep();
        GetFirstValue().SetKind((CssValue)start);
        GetSecondValue().SetKind(GetFirstValue().GetKind() + (CssValue)width);
    }
    /// <summary>
    /// The start is resolved from the first source. The end is resolved from the second, or from
    /// the already-resolved start when the second kind is Inherit, which is why start is resolved
    /// first.
    /// </summary>
    public void ResolveRange(LayoutEngine2 engine, EntryList entries) {
        StyleSet first = GetFirstSource();
        StyleSet second = GetSecondSource();
        CssValue start = entries.ResolveTarget(first, first.GetKind(), true);
        CssValue end = entries.ResolveTarget(second, second.GetKind().IsInherit() ? start : second.GetKind(), false);
        // Two numeric ends out of order are swapped before the span is chosen, so 5 and 2 become 2
        // and 5.
        if (!end.IsInherit() && !start.IsInherit() && end < start) {
            CssValue swap = end;
            end = start;
            start = swap;
        }
        CssValue span;
        // The span comes from the first matching rule: both sources locked with numeric or percent
        // ends take the larger end. Otherwise one locked source gives its own kind, and two plain
        // unnamed unlocked ends give end minus start. Everything else gets 1.
        if (first.GetIsLocked() && second.GetIsLocked() && start.IsNumericOrPercent() && end.IsNumericOrPercent()) {
            span = CssValue.Max(start, end);
        } else if (first.GetIsLocked()) {
            span = first.GetKind();
        } else if (second.GetIsLocked()) {
            span = second.GetKind();
        } else if (!start.IsInherit() && !first.GetIsLocked() && first.GetNames().Count == 0 && !end.IsInherit() && !second.GetIsLocked() && second.GetNames().Count == 0) {
            span = end - start;
        } else {
            span = (CssValue)1;
        }
        // A missing end with no names on the second source is filled as start plus span; start 2
        // with span 1 gives end 3.
        if (end.IsInherit() && second.GetNames().Count == 0 && !start.IsInherit()) {
            end = start + span;
        }
        // A missing start is back-filled as end minus span only when the end is above 1.
        if (!end.IsInherit() && start.IsInherit() && end > (CssValue)1) {
            start = end - span;
        }
        GetFirstValue().SetKind(start);
        // Runs after the first value is stored, so this only changes the end and step: an Initial
        // span with a numeric end clears the end to Inherit and sets the span to 1.
        if (span == CssValue.Initial && end.IsNumericOrPercent()) {
            end = CssValue.Inherit;
            span = (CssValue)1;
        }
        GetSecondValue().SetKind(end);
        step = span;
    }
}

[ComVisible(true)]
[Scriptable]
[Tag("FocusEvent")]
[Scope(ElementKind.Window)]
internal sealed partial class FocusEvent : UiEvent {
    /// <summary>
    /// Fixed at construction: the setter is private and only the constructor calls it.
    /// </summary>
    private EventTarget relatedTarget;
    /// <summary>
    /// Construction is private, so instances come only through CreateFocusEvent.
    /// </summary>
    private FocusEvent(string type, FocusEventData init) : base(type, (IDictionary<string, object>)init) {
        RelatedTarget = init.GetRelatedTarget();
    }
    [Tag("relatedTarget")]
    public EventTarget RelatedTarget {
        get {
            return relatedTarget;
        }
        private set {
            relatedTarget = value;
        }
    }
    /// <summary>
    /// The four message helpers differ only in the decoded event type passed to UiEvent.BuildEvent,
    /// and none of them create a FocusEvent instance.
    /// </summary>
    internal static DomEvent CreateFocusInMessage(UiEvent.EventInit init) {
        return UiEvent.BuildEvent(StringDecoder2.GetString(1580435360), init);
    }
    internal static DomEvent CreateFocusOutMessage(UiEvent.EventInit init) {
        return UiEvent.BuildEvent(StringDecoder2.GetString(1580435138), init);
    }
    internal static DomEvent CreateBlurMessage(UiEvent.EventInit init) {
        return UiEvent.BuildEvent(StringDecoder2.GetString(1580372662), init);
    }
    internal static DomEvent CreateFocusMessage(UiEvent.EventInit init) {
        return UiEvent.BuildEvent(StringDecoder2.GetString(1580375364), init);
    }
    internal static DomEvent CreateFocusEvent(string type, FocusEventData init) {
        // The init object is marked trusted before construction, so every FocusEvent made here
        // carries that flag through its base dictionary.
        init.SetIsTrusted(true);
        return new FocusEvent(type, init);
    }
    internal sealed partial class FocusEventData : UiEvent.EventInit {
        /// <summary>
        /// Stores the target under a decoded key in the init dictionary; the FocusEvent constructor
        /// reads it back through GetRelatedTarget.
        /// </summary>
        public void SetRelatedTarget(EventTarget target) {
            base[StringDecoder2.GetString(1580435850)] = target;
        }
    }
}
