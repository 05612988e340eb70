/*
 * Exposes host objects to a script layer and lays out sub- and superscript text. Registry and
 * binder classes register member names taken from StringTable, map script calls onto host calls,
 * and pass element results through ValueConverter.Wrap with their binding context (or FromObject
 * in SelectionBinding), giving null or undefined when the host returns null.
 * TextLayoutEngine.LayoutLine reads one group marked by '_' or '^', lays it out in a smaller font
 * through LayoutScripts, shifts it vertically against the base items, and merges it into the
 * line's last group. Its scriptStartX and position fields carry state from one call to the next.
 * Two converters turn rows of four-byte pixels into three-byte output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed partial class ActionTypeRegistry : TypeRegistrationBase {
    public ActionTypeRegistry() {
    }
    /// <summary>
    /// The static constructor stores the Type that GetTargetType reports, so it is set before any
    /// instance registers members.
    /// </summary>
    static ActionTypeRegistry() {
        targetType = typeof(NodeType);
    }
    /// <summary>
    /// Registers nineteen constant names. The entries passed in the second- and third-last calls
    /// are also registered by EventTypeRegistry.
    /// </summary>
    public override void RegisterDefaults() {
        RegisterMember(StringTable.Get(-881743451), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-880988939), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743434), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743460), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743151), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743249), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743248), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743282), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743317), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743300), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743346), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743340), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743109), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743186), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881078059), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881136263), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-880829839), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743377), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743157), RegistrationKind.Constant);
    }
    public override Type GetTargetType() {
        return targetType;
    }
    /// <summary>
    /// Both this registry and EventTypeRegistry report HostObjectBridge.objectType as their
    /// container type.
    /// </summary>
    protected override Type GetContainerType() {
        return HostObjectBridge.objectType;
    }
}
/// <summary>
/// A BitWriter whose base settings are fixed by the constructor. Block headers pass the shared
/// buffer and the count given to WriteBlockHeader straight to the output. Ending a block writes
/// nothing.
/// </summary>
internal sealed class IndexedRetryAction : BitWriter {
    public IndexedRetryAction(ActionHost a, int b) : base(a, b, 0, ActionFlags.Default, 0, (ActionOwner)null, -1) {
    }
    protected override void WriteBlockHeader(int a) {
        GetOutput().Write(GetBuffer(), a);
    }
    protected override void WriteEndBlock() {
    }
}
internal sealed partial class EventTypeRegistry : TypeRegistrationBase {
    public EventTypeRegistry() {
    }
    static EventTypeRegistry() {
        targetType = typeof(ObjectType);
    }
    public override void RegisterDefaults() {
        RegisterMember(StringTable.Get(-881743363), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-880829839), RegistrationKind.Constant);
        RegisterMember(StringTable.Get(-881743377), RegistrationKind.Constant);
    }
    public override Type GetTargetType() {
        return targetType;
    }
    protected override Type GetContainerType() {
        return HostObjectBridge.objectType;
    }
}
internal sealed partial class ObjectMethodBinder : InvokeBinderBase {
    public ObjectMethodBinder() {
    }
    static ObjectMethodBinder() {
        targetType = typeof(object);
    }
    public override void RegisterDefaults() {
        RegisterMember(StringTable.Get(-880885412), RegistrationKind.Property);
    }
    public override Type GetTargetType() {
        return targetType;
    }
    /// <summary>
    /// Unwraps the receiver as a ScriptObject, so a receiver of any other type fails the cast.
    /// Exactly one method name is handled, returning the object's script string. Any other name
    /// throws ScriptException.
    /// </summary>
    protected override ScriptValue InvokeNamedMethod(string a, ScriptValue b, ScriptValue[] c) {
        ScriptObject d = (ScriptObject)b.Unwrap();
        if (a == StringTable.Get(-881567121)) {
            return FromString(d.ToScriptString());
        }
        throw new ScriptException(StringTable.Get(-881566053));
    }
}
internal sealed class DocumentSectionBinding : ElementBinding<SourceElement> {
    public DocumentSectionBinding(BindingContext a) : base(a) {
    }
    public override string GetKeyName() {
        return StringTable.Get(-880870802);
    }
    public override string GetDisplayName() {
        return StringTable.Get(-880875790);
    }
    protected override void RegisterProperties(AttributeRegistry<SourceElement>.Builder a) {
        a.AddProperty(StringTable.Get(-880870361), MemberKind.ReadOnly, new Func<SourceElement, ScriptValue2>(GetIn1), (Action<SourceElement, ScriptValue2>)null);
    }
    /// <summary>
    /// A null In1 reference becomes a null script value. Otherwise the reference is wrapped with
    /// this binding's context, so scripts get a bound object and not the raw reference.
    /// </summary>
    private ScriptValue2 GetIn1(SourceElement a) {
        ElementReference b = a.In1;
        if (b == null) {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
}
internal sealed class RectangleBoundsBinding : ElementBinding<BoxElement> {
    public RectangleBoundsBinding(BindingContext a) : base(a) {
    }
    public override string GetKeyName() {
        return StringTable.Get(-880874707);
    }
    /// <summary>
    /// Registers the four sides as read-only properties. Each getter returns null for a missing
    /// side and otherwise wraps the reference with the binding context.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<BoxElement>.Builder a) {
        a.AddProperty(StringTable.Get(-881135680), MemberKind.ReadOnly, new Func<BoxElement, ScriptValue2>(GetTop), (Action<BoxElement, ScriptValue2>)null);
        a.AddProperty(StringTable.Get(-881155284), MemberKind.ReadOnly, new Func<BoxElement, ScriptValue2>(GetRight), (Action<BoxElement, ScriptValue2>)null);
        a.AddProperty(StringTable.Get(-881155247), MemberKind.ReadOnly, new Func<BoxElement, ScriptValue2>(GetBottom), (Action<BoxElement, ScriptValue2>)null);
        a.AddProperty(StringTable.Get(-881163071), MemberKind.ReadOnly, new Func<BoxElement, ScriptValue2>(GetLeft), (Action<BoxElement, ScriptValue2>)null);
    }
    private ScriptValue2 GetTop(BoxElement a) {
        ElementReference b = a.Top;
        if (b == null) {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetRight(BoxElement a) {
        ElementReference b = a.Right;
        if (b == null) {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetBottom(BoxElement a) {
        ElementReference b = a.Bottom;
        if (b == null) {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetLeft(BoxElement a) {
        ElementReference b = a.Left;
        if (b == null) {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
}
internal sealed class AnimatedStringBinding : ElementBinding<AnimatedString> {
    public AnimatedStringBinding(BindingContext a) : base(a) {
    }
    public override string GetKeyName() {
        return StringTable.Get(-880876019);
    }
    protected override void RegisterProperties(AttributeRegistry<AnimatedString>.Builder a) {
        a.AddProperty(StringTable.Get(-880876167), MemberKind.ReadWrite, new Func<AnimatedString, ScriptValue2>(GetBaseVal), new Action<AnimatedString, ScriptValue2>(SetBaseVal));
        a.AddProperty(StringTable.Get(-880876169), MemberKind.ReadOnly, new Func<AnimatedString, ScriptValue2>(GetAnimVal), (Action<AnimatedString, ScriptValue2>)null);
    }
    private ScriptValue2 GetBaseVal(AnimatedString a) {
        return CreateValue(a.BaseVal);
    }
    /// <summary>
    /// Convert.ChangeType turns numbers and other IConvertible values into their string form. A
    /// null from ToObject stores null, and an object that is not IConvertible throws
    /// InvalidCastException.
    /// </summary>
    private void SetBaseVal(AnimatedString a, ScriptValue2 b) {
        a.BaseVal = (string)Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetAnimVal(AnimatedString a) {
        return CreateValue(a.AnimVal);
    }
}
internal sealed partial class TextLayoutEngine : LayoutBase {
    public TextLayoutEngine(LayoutEngine a) : base(a) {
    }
    /// <summary>
    /// Script groups are never split or broken across lines, since this engine reports no split or
    /// break points.
    /// </summary>
    public override bool CanSplitLines() {
        return false;
    }
    public override bool CanBreakAfter(string a) {
        return false;
    }
    /// <summary>
    /// Lays out one script group for text d at index g. Here a holds the base items, b the group
    /// text, c the line's group list, e the style and f the pen state. The style is copied before
    /// LayoutScripts changes its font size, so e keeps its size. On return, position is g plus the
    /// length ReadGroup consumed, and the list holds the script items followed by the base items.
    /// </summary>
    public IList LayoutLine(IList a, StringBuilder b, IList c, string d, TextStyle e, LayoutEngine.LayoutState f, int g) {
        IList h;
        IList i;
        IList j;
        int k;
        LayoutItem l;
        bool m;
        IList n;
        int p;
        LayoutEngine.LayoutGroup q;
        char r = b[b.Length - 1];
        // m is true when the group text starts with a script marker. r, its last character, later
        // selects how the base is measured.
        m = b[0] == '_' || b[0] == '^';
        string s = d.Substring(g + 1);
        float v = f.Y;
        int w = TextMeasurer.ReadGroup(s, b, true);
        h = new ArrayList();
        j = null;
        if (m) {
            // A script that does not directly follow another script starts a new run at the
            // current X. In x^2_3 the subscript reuses the superscript's start X, so the two stack
            // instead of sitting side by side.
            if (!FollowsScript(d, g - 1)) {
                scriptStartX = f.X;
            }
            if (a.Count != 0) {
                // MeasureScriptBase throws ArgumentException unless r is '_' or '^'. The Count
                // check keeps the '^' path from reading a[0] of an empty list.
                MeasureScriptBase(a, r);
            }
            j = a;
            n = new ArrayList(h);
            // Passing the base items into LayoutScripts lets it measure the vertical offset
            // against the base instead of the bare pen Y.
            LayoutMetrics.AddItems(n, j);
            a = LayoutScripts(b.ToString(), new TextStyle(e), new LayoutEngine.LayoutState(scriptStartX, f.Y), n);
            // X moves to the wider of the earlier run and this script. With scriptStartX 100, a
            // superscript 8 wide sets X to 108. A following subscript 12 wide starts again at 100
            // and sets X to max(108, 112) = 112.
            f.X = Math.Max(f.X, scriptStartX + LayoutMetrics.GetWidth(a));
        } else {
            // Without a leading marker, LayoutScripts puts any text before the marker into h and
            // returns only the script items.
            a = LayoutScripts(b.ToString(), new TextStyle(e), f, h);
            f.X = LayoutMetrics.GetEdge(a, LayoutMetrics.Edge.Right);
        }
        i = new ArrayList(h);
        LayoutMetrics.AddItems(i, a);
        // A script is merged into the line's last group, so base and script stay one group. The
        // list c must be non-empty here, or index -1 throws. Only an item whose exact type is
        // LayoutGroup is flattened. Any other item, including a subclass, is added whole.
        if (m) {
            p = c.Count - 1;
            l = (LayoutItem)c[p];
            c.RemoveAt(p);
            if (l.GetType() == typeof(LayoutEngine.LayoutGroup)) {
                q = (LayoutEngine.LayoutGroup)l;
                for (k = 0; k < q.Count(); k++) {
                    LayoutItem x = q[k];
                    i.Add(x);
                }
            } else {
                i.Add(l);
            }
            c.Add(new LayoutEngine.LayoutGroup(i, false));
        } else {
            c.Add(new LayoutEngine.LayoutGroup(i, false));
        }
        // Worked back from the new X so that the next call sees where this run began. After the
        // 108-then-112 trace this gives 112 - 12 = 100.
        scriptStartX = f.X - LayoutMetrics.GetWidth(a);
        // Restores the Y read on entry, so the pen's baseline after the call matches the one
        // before it.
        f.Y = v;
        if (h.Count != 0) {
            LayoutMetrics.AddItems(a, h);
        }
        if (j != null) {
            LayoutMetrics.AddItems(a, j);
        }
        g += w;
        position = g;
        return a;
    }
    public override IList LayoutLine(string a, TextStyle b, LayoutEngine.LayoutState c, int d) {
        return null;
    }
    /// <summary>
    /// Script font size: the parent size minus 3, but not below FontScaling.GetMinimumSize. For
    /// example, 12 gives 9. If the minimum is 6, then 8 gives 6 instead of 5.
    /// </summary>
    internal static float ClampLineHeight(float a, float b) {
        a -= 3f;
        float c = FontScaling.GetMinimumSize(b);
        if (a <= c) {
            return c;
        }
        return a;
    }
    /// <summary>
    /// Scans text a backwards from index b to decide whether the item ending there is itself a
    /// script. Spaces are skipped. A closing brace raises the depth and an opening brace lowers it,
    /// so a whole braced group is stepped over. At depth zero the answer depends on the last
    /// non-space character before that point. For "x_{ab}" with b at '}', the scan reaches '{' at
    /// index 2, sees "x_" before it, and returns true.
    /// </summary>
    private static bool FollowsScript(string a, int b) {
        int c, d;
        bool e = true;
        d = 0;
        for (c = b; c >= 0; c--) {
            string f;
            char g, h;
            char i = a[c];
            h = i;
            switch (h) {
            case ' ':
                continue;
            case '{':
                d--;
                break;
            case '}':
                d++;
                break;
            case '|':
                break;
            }
            if (d == 0) {
                f = a.Substring(0, c).Trim();
                g = '?';
                // The preceding character counts only when c > 1. In "_a" with b = 1, c is 1, g
                // stays '?', and the result is false.
                if (f.Length > 0) {
                    g = c > 1 ? f[f.Length - 1] : '?';
                }
                if (c == 0) {
                    e = false;
                    break;
                }
                if (g == '_' || g == '^') {
                    break;
                }
                e = false;
                break;
            }
        }
        // Stays true when the scan never reaches a non-space character at depth zero. An example
        // is b = -1, where the loop does not run.
        return e;
    }
    /// <summary>
    /// For '_', gives the bottom edge without descent of the whole list. For '^', gives the largest
    /// such edge over the non-space items, seeded from a[0] even when a[0] is a space. Any other
    /// character throws.
    /// </summary>
    private static float MeasureScriptBase(IList a, char b) {
        float c, e, g;
        char i = b;
        switch (i) {
        case '_':
            e = LayoutMetrics.GetEdge(a, LayoutMetrics.Edge.DownWithOutDescent);
            break;
        case '^':
            c = LayoutMetrics.GetEdge((LayoutItem)a[0], LayoutMetrics.Edge.DownWithOutDescent);
            foreach (LayoutItem f in a) {
                if (!(f is SpaceItem)) {
                    g = LayoutMetrics.GetEdge(f, LayoutMetrics.Edge.DownWithOutDescent);
                    if (g > c) {
                        c = g;
                    }
                }
            }
            e = c;
            break;
        default:
            throw new ArgumentException(string.Concat(StringTable.Get(-881575210), b, StringTable.Get(-881583601)));
        }
        return e;
    }
    /// <summary>
    /// Handles only the first '^' or '_' in a. Text before it is broken into items added to d, the
    /// group after it is laid out in the reduced font, and those script items are returned right
    /// away. Text with no marker returns null. The style b is changed in place, so callers pass a
    /// copy.
    /// </summary>
    private IList LayoutScripts(string a, TextStyle b, LayoutEngine.LayoutState c, IList d) {
        StringBuilder e = new StringBuilder();
        IList f = null;
        float g;
        int h;
        char i;
        LayoutBreak j = null;
        float k = c.X;
        for (h = 0; h < a.Length; h++) {
            i = a[h];
            if (i == '^' || i == '_') {
                StringBuilder l;
                float m;
                LayoutEngine.LayoutState n;
                float p;
                IList q;
                if (e.Length != 0) {
                    n = new LayoutEngine.LayoutState(k, c.Y);
                    q = LineBreaker.BreakText(e.ToString(), b, n, true);
                    // Adds a gap after a letter before a superscript, scaled to the font. At 30pt
                    // that is 3 units, and at 12pt it is 1.2.
                    if (i == '^' && char.IsLetter(e.ToString()[e.ToString().Length - 1])) {
                        n.X += 3f * b.GetFontSize() / 30f;
                    }
                    k = n.X;
                    e.Remove(0, e.Length);
                    LayoutMetrics.AddItems(d, q);
                } else {
                    // With no base text, a break item at the pen gives the vertical reference that
                    // the base items would otherwise provide.
                    j = LayoutMetrics.CreateBreak(k, c.Y, b);
                }
                char r = i;
                switch (r) {
                case '^':
                    g = ClampLineHeight(b.GetFontSize(), LineBreaker.GetMinimumFontSize());
                    b.SetFontSize(g);
                    b.UpdateFont();
                    l = new StringBuilder();
                    TextMeasurer.ReadGroup(a.Substring(h + 1), l, false);
                    f = LineBreaker.BreakText(l.ToString(), b, new LayoutEngine.LayoutState(k, c.Y), false);
                    // The reference top comes from the base items if there are any, else from the
                    // break item, else from the pen Y.
                    p = d.Count > 0 ? LayoutMetrics.GetEdge(d, LayoutMetrics.Edge.UpLogical) : j == null ? c.Y : LayoutMetrics.GetEdge((LayoutItem)j, LayoutMetrics.Edge.UpLogical);
                    m = LayoutMetrics.GetEdge(f, LayoutMetrics.Edge.DownWithOutDescent) - p;
                    // After the offset, the script's bottom edge sits at p + s. For g = 9,
                    // |9-7|*1.5 = 3, which is under the cap of 4, so s = 4.5 - 1.5 = 3. For g = 12
                    // the term is capped at 4, so s = 6 - 2 = 4.
                    float s = g / 2f - (float)(Math.Min(4.0, 1.5 * Math.Abs(g - 7f)) / 2.0);
                    m -= s;
                    LayoutMetrics.OffsetVertically(f, -m);
                    return f;
                case '_':
                    g = ClampLineHeight(b.GetFontSize(), LineBreaker.GetMinimumFontSize());
                    b.SetFontSize(g);
                    b.UpdateFont();
                    l = new StringBuilder();
                    TextMeasurer.ReadGroup(a.Substring(h + 1), l, false);
                    f = LineBreaker.BreakText(l.ToString(), b, new LayoutEngine.LayoutState(k, c.Y), false);
                    float v = LayoutMetrics.GetEdge(f, LayoutMetrics.Edge.UpLogical);
                    p = d.Count > 0 ? LayoutMetrics.GetEdge(d, LayoutMetrics.Edge.DownWithOutDescent) : j == null ? c.Y : LayoutMetrics.GetEdge((LayoutItem)j, LayoutMetrics.Edge.DownWithOutDescent);
                    // After the offset, the subscript's top sits at p - g/2 + 0.5 + min(5, g-5)/2.
                    // For g = 9 that is p - 4.5 + 2.5 = p - 2. For g = 12 it is p - 6 + 3 = p - 3.
                    m = p - v - g / 2f + (0.5f + Math.Min(5f, g - 5f) / 2f);
                    LayoutMetrics.OffsetVertically(f, m);
                    return f;
                default:
                    throw new ArgumentException(string.Concat(StringTable.Get(-881575245), i));
                }
            }
            e.Append(i);
        }
        return f;
    }
}
internal sealed partial class ComputedStyleMap : AttributeRegistry<ElementProxy> {
    public ComputedStyleMap(BindingContext a) {
        SetOwnerContext(a);
    }
    public override string GetKeyName() {
        return StringTable.Get(-880883405);
    }
    /// <summary>
    /// Registers twenty-seven numeric constants, 1 through 25 and then 51 and 52, plus one
    /// read-only property that returns the proxy's state.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<ElementProxy>.Builder a) {
        a.AddConstant(StringTable.Get(-880883452), CreateNumber(1.0));
        a.AddConstant(StringTable.Get(-880883221), CreateNumber(2.0));
        a.AddConstant(StringTable.Get(-880883214), CreateNumber(3.0));
        a.AddConstant(StringTable.Get(-880883234), CreateNumber(4.0));
        a.AddConstant(StringTable.Get(-880883271), CreateNumber(5.0));
        a.AddConstant(StringTable.Get(-880883323), CreateNumber(6.0));
        a.AddConstant(StringTable.Get(-880883089), CreateNumber(7.0));
        a.AddConstant(StringTable.Get(-880883135), CreateNumber(8.0));
        a.AddConstant(StringTable.Get(-880883115), CreateNumber(9.0));
        a.AddConstant(StringTable.Get(-880883139), CreateNumber(10.0));
        a.AddConstant(StringTable.Get(-880883193), CreateNumber(11.0));
        a.AddConstant(StringTable.Get(-880882961), CreateNumber(12.0));
        a.AddConstant(StringTable.Get(-880882946), CreateNumber(13.0));
        a.AddConstant(StringTable.Get(-880882977), CreateNumber(14.0));
        a.AddConstant(StringTable.Get(-880883037), CreateNumber(15.0));
        a.AddConstant(StringTable.Get(-880883062), CreateNumber(16.0));
        a.AddConstant(StringTable.Get(-880883055), CreateNumber(17.0));
        a.AddConstant(StringTable.Get(-880882823), CreateNumber(18.0));
        a.AddConstant(StringTable.Get(-880882870), CreateNumber(19.0));
        a.AddConstant(StringTable.Get(-880882852), CreateNumber(20.0));
        a.AddConstant(StringTable.Get(-880882900), CreateNumber(21.0));
        a.AddConstant(StringTable.Get(-880882891), CreateNumber(22.0));
        a.AddConstant(StringTable.Get(-880882916), CreateNumber(23.0));
        a.AddConstant(StringTable.Get(-880882706), CreateNumber(24.0));
        a.AddConstant(StringTable.Get(-880882742), CreateNumber(25.0));
        a.AddConstant(StringTable.Get(-880882735), CreateNumber(51.0));
        a.AddConstant(StringTable.Get(-880882756), CreateNumber(52.0));
        a.AddProperty(StringTable.Get(-881150496), MemberKind.ReadOnly, new Func<ElementProxy, ScriptValue2>(GetState), (Action<ElementProxy, ScriptValue2>)null);
    }
    private ScriptValue2 GetState(ElementProxy a) {
        return CreateValue((object)a.GetState());
    }
    protected BindingContext GetOwnerContext() {
        return ownerContext;
    }
    private void SetOwnerContext(BindingContext a) {
        ownerContext = a;
    }
    /// <summary>
    /// Needs at least one argument, or it throws the helper's argument error. The first argument is
    /// unwrapped as a string and resolved to an element. The result is wrapped with the prototype
    /// of the property registered under this map's own key name.
    /// </summary>
    protected override ScriptValue2 CreateInstance(ScriptValue2[] a) {
        if (a.Length == 0) {
            throw ScriptHelpers.CreateArgumentError();
        }
        ScriptProperty b = (object)GetProperties()[GetKeyName()] as ScriptProperty;
        return new ResultWrapper((ElementProxy)(object)ScriptHelpers.ResolveElement((string)a[0].Unwrap()), b.GetPrototype());
    }
    /// <summary>
    /// Indexing is disabled: reads give undefined and writes are ignored.
    /// </summary>
    public override ScriptValue2 this[ScriptValue2 a] {
        get {
            return GetUndefined();
        }
        set {
        }
    }
    protected override void NotifyChanged(ScriptValue2 a) {
        base.NotifyChanged(a);
    }
}
internal sealed class ClearStateBinding : ElementBinding<ElementHost> {
    public ClearStateBinding(BindingContext a) : base(a) {
    }
    public override string GetKeyName() {
        return StringTable.Get(-881249773);
    }
    protected override void RegisterProperties(AttributeRegistry<ElementHost>.Builder a) {
        a.AddMethod(StringTable.Get(-881249561), new Action<ElementHost, ScriptValue2[]>(ApplyMatrix));
    }
    /// <summary>
    /// Expects at least one argument whose unwrapped value is a MatrixElement. Otherwise the index
    /// or the cast throws before SetMatrix runs.
    /// </summary>
    private void ApplyMatrix(ElementHost a, ScriptValue2[] b) {
        MatrixElement c = (MatrixElement)b[0].Unwrap();
        a.SetMatrix(c);
    }
}
internal sealed class CharacterDataBinding : ElementBinding<CharacterData> {
    public CharacterDataBinding(BindingContext a) : base(a) {
    }
    public override string GetKeyName() {
        return StringTable.Get(-880883528);
    }
    public override string GetDisplayName() {
        return StringTable.Get(-881248172);
    }
    protected override void RegisterProperties(AttributeRegistry<CharacterData>.Builder a) {
        a.AddProperty(StringTable.Get(-881161619), MemberKind.ReadWrite, new Func<CharacterData, ScriptValue2>(GetData), new Action<CharacterData, ScriptValue2>(SetData));
        a.AddProperty(StringTable.Get(-881156714), MemberKind.ReadOnly, new Func<CharacterData, ScriptValue2>(GetLength), (Action<CharacterData, ScriptValue2>)null);
        a.AddMethod(StringTable.Get(-880883572), new Func<CharacterData, ScriptValue2[], ScriptValue2>(SubstringData));
        a.AddMethod(StringTable.Get(-880883568), new Action<CharacterData, ScriptValue2[]>(AppendData));
        a.AddMethod(StringTable.Get(-880883357), new Action<CharacterData, ScriptValue2[]>(InsertData));
        a.AddMethod(StringTable.Get(-880883342), new Action<CharacterData, ScriptValue2[]>(DeleteData));
        a.AddMethod(StringTable.Get(-880883387), new Action<CharacterData, ScriptValue2[]>(ReplaceData));
    }
    private ScriptValue2 GetData(CharacterData a) {
        return CreateValue(a.Data);
    }
    private void SetData(CharacterData a, ScriptValue2 b) {
        a.Data = (string)Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetLength(CharacterData a) {
        return CreateValue((object)a.Length);
    }
    /// <summary>
    /// Offsets and counts go through Convert.ChangeType, so script numbers are rounded to even. For
    /// example, 2.5 gives 2 and 3.5 gives 4. A null argument throws InvalidCastException. String
    /// arguments in the other methods are cast directly, so a non-string value throws.
    /// </summary>
    private ScriptValue2 SubstringData(CharacterData a, ScriptValue2[] b) {
        int c = (int)Convert.ChangeType(b[0].Unwrap(), typeof(int));
        int d = (int)Convert.ChangeType(b[1].Unwrap(), typeof(int));
        string e = a.SubstringData(c, d);
        return CreateValue(e);
    }
    private void AppendData(CharacterData a, ScriptValue2[] b) {
        string c = (string)b[0].Unwrap();
        a.AppendData(c);
    }
    private void InsertData(CharacterData a, ScriptValue2[] b) {
        int c = (int)Convert.ChangeType(b[0].Unwrap(), typeof(int));
        string d = (string)b[1].Unwrap();
        a.InsertData(c, d);
    }
    private void DeleteData(CharacterData a, ScriptValue2[] b) {
        int c = (int)Convert.ChangeType(b[0].Unwrap(), typeof(int));
        int d = (int)Convert.ChangeType(b[1].Unwrap(), typeof(int));
        a.DeleteData(c, d);
    }
    private void ReplaceData(CharacterData a, ScriptValue2[] b) {
        int c = (int)Convert.ChangeType(b[0].Unwrap(), typeof(int));
        int d = (int)Convert.ChangeType(b[1].Unwrap(), typeof(int));
        string e = (string)b[2].Unwrap();
        a.ReplaceData(c, d, e);
    }
}
internal sealed class CssRuleBinding2 : ElementBinding<CssRuleList> {
    public CssRuleBinding2(BindingContext a) : base(a) {
    }
    public override string GetKeyName() {
        return StringTable.Get(-881249894);
    }
    protected override void RegisterProperties(AttributeRegistry<CssRuleList>.Builder a) {
        a.AddProperty(StringTable.Get(-881249682), MemberKind.ReadOnly, new Func<CssRuleList, ScriptValue2>(GetOwnerRule), (Action<CssRuleList, ScriptValue2>)null);
        a.AddProperty(StringTable.Get(-881248384), MemberKind.ReadOnly, new Func<CssRuleList, ScriptValue2>(GetCssRules), (Action<CssRuleList, ScriptValue2>)null);
        a.AddMethod(StringTable.Get(-881248367), new Func<CssRuleList, ScriptValue2[], ScriptValue2>(InsertRule));
        a.AddMethod(StringTable.Get(-881250208), new Action<CssRuleList, ScriptValue2[]>(DeleteRule));
    }
    private ScriptValue2 GetOwnerRule(CssRuleList a) {
        // The 'as' casts mean any owner rule or rule list that is not an ElementReference is
        // reported as null.
        ElementReference b = (object)a.OwnerRule as ElementReference;
        if (b == null) {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetCssRules(CssRuleList a) {
        ElementReference b = (object)a.CSSRules as ElementReference;
        if (b == null) {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    /// <summary>
    /// Takes the rule text and an index, and returns the host's long result as a script number.
    /// </summary>
    private ScriptValue2 InsertRule(CssRuleList a, ScriptValue2[] b) {
        string c = (string)b[0].Unwrap();
        int d = (int)Convert.ChangeType(b[1].Unwrap(), typeof(int));
        long e = a.InsertRule(c, d);
        return CreateValue((object)e);
    }
    private void DeleteRule(CssRuleList a, ScriptValue2[] b) {
        int c = (int)Convert.ChangeType(b[0].Unwrap(), typeof(int));
        a.DeleteRule(c);
    }
}
internal sealed class ListItemCollectionBinding : ElementBinding<ItemCollection> {
    public ListItemCollectionBinding(BindingContext a) : base(a) {
    }
    public override string GetKeyName() {
        return StringTable.Get(-880894346);
    }
    protected override void RegisterProperties(AttributeRegistry<ItemCollection>.Builder a) {
        a.AddProperty(StringTable.Get(-881156714), MemberKind.ReadOnly, new Func<ItemCollection, ScriptValue2>(GetLength), (Action<ItemCollection, ScriptValue2>)null);
        a.AddProperty(StringTable.Get(-880871657), MemberKind.ReadOnly, new Func<ItemCollection, ScriptValue2>(GetNumberOfItems), (Action<ItemCollection, ScriptValue2>)null);
        a.AddMethod(StringTable.Get(-881155516), new Action<ItemCollection, ScriptValue2[]>(Clear));
        a.AddMethod(StringTable.Get(-880871429), new Func<ItemCollection, ScriptValue2[], ScriptValue2>(Initialize));
        a.AddMethod(StringTable.Get(-880871478), new Func<ItemCollection, ScriptValue2[], ScriptValue2>(GetItem));
        a.AddMethod(StringTable.Get(-880871464), new Func<ItemCollection, ScriptValue2[], ScriptValue2>(InsertItemBefore));
        a.AddMethod(StringTable.Get(-880871519), new Func<ItemCollection, ScriptValue2[], ScriptValue2>(ReplaceItem));
        a.AddMethod(StringTable.Get(-880871501), new Func<ItemCollection, ScriptValue2[], ScriptValue2>(RemoveItem));
        a.AddMethod(StringTable.Get(-880871550), new Func<ItemCollection, ScriptValue2[], ScriptValue2>(AppendItem));
    }
    private ScriptValue2 GetLength(ItemCollection a) {
        return CreateValue((object)a.Length);
    }
    private ScriptValue2 GetNumberOfItems(ItemCollection a) {
        return CreateValue((object)a.NumberOfItems);
    }
    private void Clear(ItemCollection a, ScriptValue2[] b) {
        a.Clear();
    }
    private ScriptValue2 Initialize(ItemCollection a, ScriptValue2[] b) {
        ItemKind c = (ItemKind)b[0].Unwrap();
        ElementReference d = a.Initialize(c);
        if (d == null) {
            return null;
        }
        return ValueConverter.Wrap(d, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetItem(ItemCollection a, ScriptValue2[] b) {
        // Indexes are converted to ulong, so a negative script number throws OverflowException
        // before the collection is touched.
        ulong c = (ulong)Convert.ChangeType(b[0].Unwrap(), typeof(ulong));
        ElementReference d = a.GetItem(c);
        if (d == null) {
            return null;
        }
        return ValueConverter.Wrap(d, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InsertItemBefore(ItemCollection a, ScriptValue2[] b) {
        // Each item method unwraps its first argument as an ItemKind and returns null whenever the
        // collection does. Otherwise it wraps the element with the binding context.
        ItemKind c = (ItemKind)b[0].Unwrap();
        ulong d = (ulong)Convert.ChangeType(b[1].Unwrap(), typeof(ulong));
        ElementReference e = a.InsertItemBefore(c, d);
        if (e == null) {
            return null;
        }
        return ValueConverter.Wrap(e, GetContext()).ToScriptValue();
    }
    private ScriptValue2 ReplaceItem(ItemCollection a, ScriptValue2[] b) {
        ItemKind c = (ItemKind)b[0].Unwrap();
        ulong d = (ulong)Convert.ChangeType(b[1].Unwrap(), typeof(ulong));
        ElementReference e = a.ReplaceItem(c, d);
        if (e == null) {
            return null;
        }
        return ValueConverter.Wrap(e, GetContext()).ToScriptValue();
    }
    private ScriptValue2 RemoveItem(ItemCollection a, ScriptValue2[] b) {
        ulong c = (ulong)Convert.ChangeType(b[0].Unwrap(), typeof(ulong));
        ElementReference d = a.RemoveItem(c);
        if (d == null) {
            return null;
        }
        return ValueConverter.Wrap(d, GetContext()).ToScriptValue();
    }
    private ScriptValue2 AppendItem(ItemCollection a, ScriptValue2[] b) {
        ItemKind c = (ItemKind)b[0].Unwrap();
        ElementReference d = a.AppendItem(c);
        if (d == null) {
            return null;
        }
        return ValueConverter.Wrap(d, GetContext()).ToScriptValue();
    }
}
internal sealed class CmykToRgbConverter3 : PixelConverterBase {
    public CmykToRgbConverter3() {
    }
    /// <summary>
    /// Reads four bytes per pixel and writes three. Source rows begin at b and advance by
    /// rowStride. Output row j begins at j*h + g. Each source byte is inverted as 1 - v/255. The
    /// output takes the third, second and then first source byte, each scaled by the fourth: (third
    /// * fourth)/255 and so on. For source (128, 64, 200, 128), the first output is 200*128/255 =
    /// 100.39, which truncates to 100.
    /// </summary>
    protected override void ConvertCmykRow(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h) {
        int i = b;
        for (int j = 0; j < e; j++) {
            int k = j * h + g;
            int l = i;
            for (int m = 0; m < d; m++) {
                double n = 1.0 - a[l++] / 255.0;
                double p = 1.0 - a[l++] / 255.0;
                double q = 1.0 - a[l++] / 255.0;
                double r = 1.0 - a[l++] / 255.0;
                // The clamp keeps the product within 0 to 255 before the cast truncates the
                // fraction.
                f[k++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - q) * (1.0 - r)));
                f[k++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - p) * (1.0 - r)));
                f[k++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - n) * (1.0 - r)));
            }
            i += rowStride;
        }
    }
}
internal sealed class RgbBufferConverter : ImageConverterBase {
    public RgbBufferConverter() {
    }
    /// <summary>
    /// Converts four-byte source pixels into three output bytes. The fourth byte is skipped. Source
    /// row i starts at b + rowStride*i and output row i starts at i*h + g.
    /// </summary>
    protected override void ConvertRgbRow(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h) {
        for (int i = 0; i < e; i++) {
            int q = b + rowStride * i;
            int j = i * h + g;
            int k = q;
            for (int l = 0; l < d; l++) {
                byte m = a[k++];
                byte n = a[k++];
                byte p = a[k++];
                k++;
                // colorTable is read in segments of 256 entries, with the channel value added to a
                // segment offset. For instance, a first byte of 10 reads index 522 here. The three
                // lookups are summed and shifted right by 16, and the cast keeps the low 8 bits.
                f[j++] = (byte)(colorTable[p] + colorTable[n + 256] + colorTable[m + 512] >> 16);
                f[j++] = (byte)(colorTable[p + 768] + colorTable[n + 1024] + colorTable[m + 1280] >> 16);
                f[j++] = (byte)(colorTable[p + 1280] + colorTable[n + 1536] + colorTable[m + 1792] >> 16);
            }
        }
    }
}
internal sealed partial class SelectionBinding : InvokeBinderBase {
    public SelectionBinding() {
    }
    static SelectionBinding() {
        targetType = typeof(HtmlNodeHandle);
    }
    public override void RegisterDefaults() {
        RegisterMethod(StringTable.Get(-880895372));
        RegisterMethod(StringTable.Get(-881566814));
        RegisterMethod(StringTable.Get(-881073031));
        RegisterMethod(StringTable.Get(-880877620));
        RegisterMethod(StringTable.Get(-880885113));
        RegisterMember(StringTable.Get(-881156714), RegistrationKind.Property);
    }
    public override Type GetTargetType() {
        return targetType;
    }
    /// <summary>
    /// Dispatches on the method name after unwrapping the receiver as an HtmlNodeHandle. Add, set
    /// and remove return undefined. The two lookups turn a null result into undefined and otherwise
    /// wrap the range with its runtime type. The count branch returns a number. An unmatched name
    /// throws ScriptException.
    /// </summary>
    protected override ScriptValue InvokeNamedMethod(string a, ScriptValue b, ScriptValue[] c) {
        HtmlNodeHandle d = (HtmlNodeHandle)b.Unwrap();
        if (a == StringTable.Get(-880895372)) {
            d.AddRange((ElementSource)c[0].ToObject());
            return Undefined();
        }
        if (a == StringTable.Get(-881566814)) {
            // Setting takes two range arguments, in the order the host's SetRange receives them.
            d.SetRange((ElementSource)c[0].ToObject(), (ElementSource)c[1].ToObject());
            return Undefined();
        }
        if (a == StringTable.Get(-881073031)) {
            ElementSource e = d.GetRangeAt(c[0].ToInt32());
            if (e == null) {
                return Undefined();
            }
            return FromObject(e, e.GetType());
        }
        if (a == StringTable.Get(-880877620)) {
            ElementSource f = d.FindRange(c[0].ToString());
            if (f == null) {
                return Undefined();
            }
            return FromObject(f, f.GetType());
        }
        if (a == StringTable.Get(-880885113)) {
            d.RemoveRange((ElementSource)c[0].ToObject());
            return Undefined();
        }
        if (a == StringTable.Get(-880980309)) {
            return FromNumber(d.GetRangeCount());
        }
        throw new ScriptException(StringTable.Get(-881566053));
    }
}
internal sealed partial class ContextBoundEnumerable : ContextEnumerableBase {
    internal ContextBoundEnumerable(ContextOwner a, ContextKey b) : base(a) {
        contextKey = b;
    }
    /// <summary>
    /// Adds contextKey to the key collection of the owner's ScriptEngine ContextService on every
    /// call, then defers to the base enumeration. The add happens when this method is called, not
    /// when the result is iterated. The owner's Context must be a ScriptEngine, or the cast throws.
    /// </summary>
    internal override IEnumerable<ContextItem> EnumerateContextItems(SearchOptions a, ContextOwner b) {
        ((ScriptEngine)GetOwner().Context).GetService<ContextService>().GetKeys().Add(contextKey);
        return base.EnumerateContextItems(a, b);
    }
}
