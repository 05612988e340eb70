/*
 * Collects several independent helpers for rendering and document conversion. They include
 * rendering defaults and a listener list packed into a RenderState8 record, an OR operator on an
 * operand stack, and a stack of RenderRequest entries edited at the top. There are also XML
 * attribute readers that fill small settings objects, a positioned element with lazily built
 * bounds, an additive alpha blend, and a while-statement node rebuilt only when its parts change.
 * The types share no state; each works through its own fields or the arguments passed in. The XML
 * readers match names without regard to case and skip values that fail to parse.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Xml;
/// <summary>
/// Holds raster rendering settings plus a live listener list. ToRecord packs the values array, the
/// IsSupported result and every listener into a new RenderState8.
/// </summary>
internal abstract class DashedRenderBase : ConversionSettings, IIntArrayHolder, IIntCounter, IColumnSource
{
    /// <summary>
    /// GetColumns returns this list as-is, so entries callers add there are the ones ToRecord later
    /// copies into the record's children.
    /// </summary>
    private readonly IList<ElementListener> listeners = new List<ElementListener>();
    public DashedRenderBase()
    {
        // Defaults are 96 dpi, high-quality smoothing, bicubic interpolation, grid-fitted
        // antialiased text and Quality 10. PageSize and the values array stay at their defaults
        // (empty size, null) until set.
        Resolution = 96F;
        SmoothingMode = SmoothingMode.HighQuality;
        TextRendering = TextRenderingHint.AntiAliasGridFit;
        Interpolation = InterpolationMode.HighQualityBicubic;
        Quality = 10;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] values;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float resolution;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SmoothingMode smoothingMode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TextRenderingHint textRendering;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private InterpolationMode interpolation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Size pageSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int quality;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public int[] GetValues()
    {
        return this.values;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void SetValues(int[] value)
    {
        this.values = value;
    }

    public float Resolution
    {
        get
        {
            return this.resolution;
        }
        set
        {
            this.resolution = value;
        }
    }

    public SmoothingMode SmoothingMode
    {
        get
        {
            return this.smoothingMode;
        }
        set
        {
            this.smoothingMode = value;
        }
    }

    public TextRenderingHint TextRendering
    {
        get
        {
            return this.textRendering;
        }
        set
        {
            this.textRendering = value;
        }
    }

    public InterpolationMode Interpolation
    {
        get
        {
            return this.interpolation;
        }
        set
        {
            this.interpolation = value;
        }
    }

    public Size PageSize
    {
        get
        {
            return this.pageSize;
        }
        set
        {
            this.pageSize = value;
        }
    }

    public int Quality
    {
        get
        {
            return this.quality;
        }
        set
        {
            this.quality = value;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public IList<ElementListener> GetColumns()
    {
        return listeners;
    }

    /// <summary>
    /// Returns true here. ToRecord passes this result into the record, so a subclass override
    /// changes what the record receives.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal override bool IsSupported()
    {
        return true;
    }

    internal abstract string Title();
    internal abstract ImageKind2 CreateRenderer();
    /// <summary>
    /// Builds a fresh RenderState8 on each call. The record starts hidden, and listeners are added
    /// to its children in list order, so calling it twice yields two records holding the same
    /// listener objects.
    /// </summary>
    internal RenderState8 ToRecord()
    {
        RenderState8 un = new RenderState8();
        un.SetValues(GetValues());
        un.__nbc8e2b80bac65dabf1c9b422(IsSupported());
        un.SetVisible(false);
        foreach (ElementListener op in GetColumns())
        {
            un.GetChildren().Add(op);
        }
        return un;
    }
}
/// <summary>
/// Pops the right operand first, then the left, and pushes their OR. The kind of the left operand
/// alone picks integer or boolean mode, and the right operand is cast to match.
/// </summary>
internal sealed class OrOperation : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack ln)
    {
        StackValue oi2 = ln.Pop();
        StackValue oi1 = ln.Pop();
        // Example: left 5 (Int32) and right 3 give 5 | 3 = 7. Any other kind takes the bool
        // branch, which applies a non-short-circuit | to two values that are already popped.
        if ((int)oi1.GetKind() == (int)vag.Int32)
        {
            var i1 = (int) oi1;
            var i2 = (int) oi2;
            ln.Push((StackValue)(i1 | i2));
        }
        else
        {
            var b1 = (bool) oi1;
            var b2 = (bool) oi2;
            ln.Push((StackValue)(b1 | b2));
        }
    }
}
/// <summary>
/// Stores a flag string, a ReportElement and a key read through StringDecoder2. The override
/// without arguments then decides what eqwe ends up holding.
/// </summary>
internal sealed class PathResolver8 : ModelBase
{
    public PathResolver8(string flag, ReportElement context)
    {
        this.eqwd = flag;
        this.target = context;
        this.key = StringDecoder2.GetString(1580722351);
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        // eqwe starts as key and is overwritten with eqwd only when eqwd does not match the
        // decoded marker. On a match, eqwd is replaced by an attribute read from the target's
        // context, while eqwe keeps the key.
        this.eqwe = this.key;
        if (this.eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            this.eqwd = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580693784));
        }
        else
        {
            this.eqwe = this.eqwd;
        }
    }

    /// <summary>
    /// Does nothing for this type.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement context)
    {
    }
}
/// <summary>
/// Wraps an ObjectStack of RenderRequest. The *Top methods replace the top entry with a modified
/// request, and FindFirstLinked searches from the top down.
/// </summary>
internal sealed class TokenStack
{
    private readonly ObjectStack<RenderRequest> stack;

    public TokenStack(int size)
    {
        this.stack = new ObjectStack<RenderRequest>(size);
    }

    /// <summary>
    /// The stack must hold at least one entry, otherwise top - 1 is -1 and the array index fails.
    /// The With... result is assigned back into slot Count - 1; IntersectTop, ExceptTop and
    /// ApplyTop follow the same pattern and precondition.
    /// </summary>
    public void UnionTop(DataValueBase flags)
    {
        RenderRequest[] data = this.stack.Items;
        int top = this.stack.Count;
        data[top - 1] = data[top - 1].WithFirstNode(flags);
    }

    public void IntersectTop(DataValueBase flags)
    {
        RenderRequest[] data = this.stack.Items;
        int top = this.stack.Count;
        data[top - 1] = data[top - 1].WithSecondNode(flags);
    }

    public void ExceptTop(Scope3 colorSpace)
    {
        RenderRequest[] data = this.stack.Items;
        int top = this.stack.Count;
        data[top - 1] = data[top - 1].WithLevel(colorSpace);
    }

    /// <summary>
    /// Performs the same replacement of the top entry as the other top methods, and also returns
    /// the updated entry so the caller need not read it again.
    /// </summary>
    public RenderRequest ApplyTop(SessionStateHandler newFont)
    {
        RenderRequest[] data = this.stack.Items;
        int top = this.stack.Count;
        data[top - 1] = data[top - 1].WithCondition(newFont);
        return data[top - 1];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public RenderRequest Pop()
    {
        return this.stack.Peek();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public RenderRequest GetAt(int offset)
    {
        return this.stack.PeekAt(offset);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void Push(RenderRequest format)
    {
        this.stack.Push(format);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public RenderRequest Peek()
    {
        return this.stack.Pop();
    }

    /// <summary>
    /// Scans from index Count - 1 down to 0 and returns the Source of the nearest entry that has
    /// one. It returns null when the stack is empty or no entry has a Source. Example: with Sources
    /// [A, null, null] from bottom to top, two entries are skipped and A is returned.
    /// </summary>
    public INamed2 FindFirstLinked()
    {
        RenderRequest[] data = this.stack.Items;
        for (int i = this.stack.Count - 1; i > -1; i--)
        {
            RenderRequest fmt = data[i];
            if (fmt.Source != null)
            {
                return fmt.Source;
            }
        }

        return null;
    }
}
internal sealed class PdfXmlConverter
{
    /// <summary>
    /// Writes the document as XML to streamOut through a new DocumentXmlWriter.
    /// </summary>
    public static void SaveAsXml(DraneZo.Document doc, Stream streamOut, DraneZo.PdfXmlSaveOptions options)
    {
        new DocumentXmlWriter(doc, streamOut).WriteXml();
    }

    /// <summary>
    /// Reads XML from streamIn and writes the result to streamOut through
    /// XmlIndexWriter.WriteArchive.
    /// </summary>
    public static void LoadFromXml(Stream streamIn, Stream streamOut, DraneZo.PdfXmlLoadOptions options)
    {
        new XmlIndexWriter(streamIn, streamOut).WriteArchive();
    }
}
internal sealed class XmlValueHolder
{
    private string text;

    internal string Text
    {
        get
        {
            return this.text;
        }
        set
        {
            this.text = value;
        }
    }

    /// <summary>
    /// Reads only the attributes of item and ignores its child nodes. Text stays null when no
    /// attribute matches.
    /// </summary>
    internal static XmlValueHolder FromXml(XmlNode item)
    {
        XmlValueHolder info = new XmlValueHolder();
        ReadAttributes(item, info);
        return info;
    }

    private static void ReadAttributes(XmlNode item, XmlValueHolder info)
    {
        // Matches the same decoded name that ElementInfo4 stores as Name, ignoring case, so the
        // last matching attribute wins. item must be an element, because XmlNode.Attributes is
        // null for other node types and the loop would then throw.
        foreach (XmlAttribute a in item.Attributes)
        {
            if (a.LocalName.Equals(StringDecoder2.GetString(1580722739),
                System.StringComparison.OrdinalIgnoreCase))
            {
                info.Text = a.Value;
            }
        }
    }
}
internal sealed class ElementInfo4
{
    private string label;
    private string identifier;
    private string name;
    private string category;
    private DateTime? created;
    private DateTime? modified;
    private double? ratio;
    private bool isEnabled;
    private string description;

    internal string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            this.label = value;
        }
    }

    internal string Identifier
    {
        get
        {
            return this.identifier;
        }
        set
        {
            this.identifier = value;
        }
    }

    internal string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    internal string Category
    {
        get
        {
            return this.category;
        }
        set
        {
            this.category = value;
        }
    }

    internal DateTime? Created
    {
        get
        {
            return this.created;
        }
        set
        {
            this.created = value;
        }
    }

    internal DateTime? Modified
    {
        get
        {
            return this.modified;
        }
        set
        {
            this.modified = value;
        }
    }

    internal double? Ratio
    {
        get
        {
            return this.ratio;
        }
        set
        {
            this.ratio = value;
        }
    }

    internal bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
        set
        {
            this.isEnabled = value;
        }
    }

    internal string Description
    {
        get
        {
            return this.description;
        }
        set
        {
            this.description = value;
        }
    }

    /// <summary>
    /// Reads child elements first and attributes second. The two sets of properties do not overlap,
    /// so this order has no effect on the result.
    /// </summary>
    internal static ElementInfo4 FromXml(XmlNode item)
    {
        ElementInfo4 settings = new ElementInfo4();
        ReadChildren(item, settings);
        ReadAttributes(item, settings);
        return settings;
    }

    /// <summary>
    /// Examines only direct children, and when several match, the last one wins. InnerText joins
    /// all nested text, so any markup inside the child is flattened.
    /// </summary>
    private static void ReadChildren(XmlNode node, ElementInfo4 info)
    {
        foreach (XmlNode item in node.ChildNodes)
        {
            if (item.LocalName.Equals(StringDecoder2.GetString(1580949944), System.StringComparison.OrdinalIgnoreCase))
            {
                info.Label = item.InnerText;
            }
        }
    }

    /// <summary>
    /// Compares each attribute's local name against decoded names, ignoring case. Unknown
    /// attributes are ignored, and a value that fails to parse leaves its property unchanged: null
    /// for the nullable ones, false for IsEnabled.
    /// </summary>
    private static void ReadAttributes(XmlNode node, ElementInfo4 info)
    {
        foreach (XmlAttribute item in node.Attributes)
        {
            if (item.LocalName.Equals(StringDecoder2.GetString(1580231791),
                System.StringComparison.OrdinalIgnoreCase))
            {
                info.Identifier = item.Value;
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1580722739),
                System.StringComparison.OrdinalIgnoreCase))
            {
                info.Name = item.Value;
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1580949597),
                System.StringComparison.OrdinalIgnoreCase))
            {
                info.Category = item.Value;
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1580230178),
                System.StringComparison.OrdinalIgnoreCase))
            {
                DateTime d;
                // DateTime.TryParse uses the current culture, so the same text can parse
                // differently under different regional settings.
                if (DateTime.TryParse(item.Value, out d))
                {
                    info.Created = d;
                }
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1580230351),
                System.StringComparison.OrdinalIgnoreCase))
            {
                DateTime d;
                if (DateTime.TryParse(item.Value, out d))
                {
                    info.Modified = d;
                }
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1580722842),
                System.StringComparison.OrdinalIgnoreCase))
            {
                double d;
                // Allows only digits and a decimal point under the invariant culture. "0.75"
                // parses, while "-0.5", "1e3", "1,000" or text with surrounding spaces fails and
                // leaves Ratio null.
                if (double.TryParse(item.Value,
                    NumberStyles.AllowDecimalPoint,
                    CultureInfo.InvariantCulture,
                    out d))
                {
                    info.Ratio = d;
                }
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1580949914),
                System.StringComparison.OrdinalIgnoreCase))
            {
                bool d;
                // bool.TryParse accepts "true" or "false" in any case. Values such as "1" or "yes"
                // fail, and IsEnabled keeps false.
                if (bool.TryParse(item.Value, out d))
                {
                    info.IsEnabled = d;
                }
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1581182235),
                System.StringComparison.OrdinalIgnoreCase))
            {
                info.Description = item.Value;
            }
        }
    }
}
internal static class ObjectExtensions
{
    /// <summary>
    /// Returns the builder's value when it is non-null, calling GetValue a second time to do so.
    /// Otherwise it throws InvalidOperationException with a message that includes the full name of
    /// the builder's source type.
    /// </summary>
    public static object RequireValue(this IBindingInfo builder)
    {
        if (builder.GetValue() != null)
        {
            return builder.GetValue();
        }

        throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1579418780), builder.GetSourceType().FullName));
    }
}
/// <summary>
/// A layout item whose bounds are built lazily from its size and spacings while UseBounds is on,
/// and whose measured size depends on whether its owner is a table.
/// </summary>
internal sealed class PositionedElement5 : ItemLayout, IBoundsProvider2
{
    private bool useBounds;
    private AffineMatrix5 owner;
    private System.Nullable<RectangleF> bounds;
    private int order;
    internal ElementBase6 layout;
    internal int PaddingLeft;
    internal int PaddingTop;
    internal int PaddingRight;
    internal int PaddingBottom;

    /// <summary>
    /// append is stored in the inherited mergeEnabled field.
    /// </summary>
    public PositionedElement5(bool append, ElementBase6 account)
    {
        this.mergeEnabled = append;
        this.layout = account;
    }

    internal int Order3()
    {
        return this.order;
    }

    internal void Order2(int value)
    {
        this.order = value;
    }

    public AffineMatrix5 Owner
    {
        get
        {
            return this.owner;
        }
        set
        {
            this.owner = value;
        }
    }

    /// <summary>
    /// Turning bounds off discards the cached rectangle, so turning them on again makes GetBounds
    /// rebuild it from the current size and spacings.
    /// </summary>
    public void UseBounds(bool value)
    {
        this.useBounds = value;
        if (!this.useBounds)
        {
            this.bounds = null;
        }
    }

    public bool __nc97ccb73d40f546abbbe6d99()
    {
        return this.useBounds;
    }

    /// <summary>
    /// Takes its result from the layout's GetRightToLeft and returns false when no layout is
    /// attached.
    /// </summary>
    public bool HasContent()
    {
        return this.layout != null && this.layout.GetRightToLeft();
    }

    /// <summary>
    /// Stores the rectangle even while bounds are off, but GetBounds ignores it until
    /// UseBounds(true), and UseBounds(false) clears it.
    /// </summary>
    public void SetBounds(RectangleF value)
    {
        this.bounds = value;
    }

    /// <summary>
    /// When bounds are on and nothing is cached, builds a rectangle at the origin: width plus start
    /// and end spacing, height plus outer and secondary spacing. For example, 100+5+5 = 110 by
    /// 20+2+3 = 25. The result is cached, so later size changes show only after bounds are reset.
    /// When bounds are off, returns RectangleF.Empty.
    /// </summary>
    public RectangleF GetBounds()
    {
        if (this.useBounds)
        {
            if (this.bounds == null)
            {
                this.bounds = new System.Nullable<RectangleF>(new System.Drawing.RectangleF(0, 0, this.GetWidth() + this.GetStartSpacing() + this.GetEndSpacing(), this.GetHeight() + this.GetOuterSpacing() + this.GetSecondarySpacing()));
            }

            return this.bounds.Value;
        }

        return System.Drawing.RectangleF.Empty;
    }

    /// <summary>
    /// Non-table owners give the element's own width with either GetHeight (fromChildren) or
    /// ComputeTotalHeight. Table owners measure the Children instead.
    /// </summary>
    internal override Size MeasureSize(bool fromChildren)
    {
        Size res;
        if (this.GetOwner().__n89fb19598f301a1da5586b5c() != (int)vek.Table)
        {
            res = new Size(this.GetWidth(),
                (!fromChildren) ? this.ComputeTotalHeight() : this.GetHeight());
        }
        else
        {
            res = this.MeasureChildren(this.Children, fromChildren);
        }

        // With fromChildren the size is returned unchanged. Otherwise start and end spacing are
        // added to the width only, e.g. 100 + 4 + 6 = 110.
        if (fromChildren)
        {
            return res;
        }

        res.Width += this.GetStartSpacing();
        res.Width += this.GetEndSpacing();
        return res;
    }
}
/// <summary>
/// Additive blend: each colour channel is weighted by its own alpha, source and target are summed,
/// and both colour and alpha are capped at 1.
/// </summary>
internal sealed class ColorBlender7 : TransformBase
{
    public override void Transform(
        float sourceR, float sourceG, float sourceB,
        float sourceA,
        float targetR, float targetG, float targetB,
        float targetA,
        out float resultR, out float resultG, out float resultB, out float resultA)
    {
        // Example: source R 0.8 at alpha 0.5 plus target R 0.6 at alpha 1 gives 0.4 + 0.6 = 1.0,
        // and the alphas 0.5 + 1 = 1.5 are capped to 1. Only the upper bound is clamped.
        resultR = Math.Min(1.0f, sourceA * sourceR + targetA * targetR);
        resultG = Math.Min(1.0f, sourceA * sourceG + targetA * targetG);
        resultB = Math.Min(1.0f, sourceA * sourceB + targetA * targetB);
        resultA = Math.Min(1.0f, sourceA + targetA);
    }

    /// <summary>
    /// Applies the same formula in vector form: the RGB parts are scaled by their alphas, summed,
    /// and capped per component with Vector3.Min.
    /// </summary>
    public override Vector4 Transform(Vector4 sourceColor, Vector4 targetColor)
    {
        float sourceA = sourceColor.W, targetA = targetColor.W;
        Vector3 sourceComponent = new Vector3(sourceColor.X, sourceColor.Y, sourceColor.Z) * sourceA;
        Vector3 targetComponent = new Vector3(targetColor.X, targetColor.Y, targetColor.Z) * targetA;
        return new Vector4(Vector3.Min(Vector3.One, sourceComponent + targetComponent), Math.Min(1f, sourceA + targetA));
    }
}
/// <summary>
/// An expression node that pairs a condition with a body. Its parts are set only in the
/// constructor, so Update creates a new node instead of changing this one.
/// </summary>
internal sealed class WhileStatementNode : FillableResource
{
    private ListBackedPropertyHost condition;
    private FillableResource body;

    public WhileStatementNode(ListBackedPropertyHost condition, FillableResource statement) : base(NodeKind5.WhileStatement)
    {
        this.SetCondition(condition);
        this.SetBody(statement);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost Condition()
    {
        return this.condition;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void SetCondition(ListBackedPropertyHost value)
    {
        this.condition = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal FillableResource Body()
    {
        return this.body;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void SetBody(FillableResource value)
    {
        this.body = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static WhileStatementNode Create(ListBackedPropertyHost condition, FillableResource statement)
    {
        return new WhileStatementNode(condition, statement);
    }

    /// <summary>
    /// Hands the condition and body together to the enumerator's NextPair, which determines the
    /// returned element.
    /// </summary>
    internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator w)
    {
        return w.NextPair(this.Condition(), this.Body());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor v)
    {
        return v.VisitSpread(this);
    }

    /// <summary>
    /// Compares by reference, since the object casts rule out any overloaded ==. When both
    /// arguments are the current parts it returns this, so unchanged subtrees keep their identity;
    /// otherwise it builds a new node and leaves this one as it was.
    /// </summary>
    public WhileStatementNode Update(ListBackedPropertyHost condition, FillableResource statement)
    {
        if (((object) condition) == ((object) this.Condition())
            &&
            ((object) statement) == ((object) this.Body()))
        {
            return this;
        }

        return Create(condition, statement);
    }
}
