/*
 * Holds a set of separate helpers from a document, styling and drawing pipeline. A parser base
 * class keeps session state and sends failures both to the session logger and to an optional
 * matcher. A table-section insertion-mode rule either handles start and end tags itself or passes
 * them to a fallback rule. A binary record guards its payload with a one-byte marker, and an SVG
 * preserveAspectRatio parser maps keyword pairs to numeric codes and falls back to a default
 * string. The rest cover colour blending, arc path segments, a stack operator that ORs two
 * operands, template element registration, reading settings from XML child elements and static
 * shared counters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;

/// <summary>
/// Base for parsers: subclasses supply parsing, enumeration, writing and reset, and this class
/// supplies security checks, error logging and access to three style-link collections.
/// </summary>
internal abstract class ReportingBase
{
    /// <summary>
    /// Session context used for its security flags and its logger; it must be set before
    /// IsUnsecured or any Log overload is called.
    /// </summary>
    protected DocumentSession2 Context;

    protected DomDocument parent;

    /// <summary>
    /// Optional error sink; when null, errors only reach the session logger.
    /// </summary>
    private SelectorMatcher logger;

    internal Int32 position;

    public abstract DomDocument Open(ITextSource source, CancellationToken cancellationToken);

    public abstract IEnumerable<Node4> Enumerate(ITextSource source, Element6 context);

    public abstract void Write(String text);

    public abstract void Reset();

    public ReportingBase.TokenIds Tokens;

    private Queue<IStyleLink> pending;

    private Queue<IStyleLink> deferred;

    private List<IStyleLink> entries;

    /// <summary>
    /// Reports true unless the Secured bit is set in the session flags, so any other bits set
    /// alongside it do not matter.
    /// </summary>
    public Boolean IsUnsecured()
    {
        return !((Context.Security & SecurityFlags.Secured) == SecurityFlags.Secured);
    }

    public DomDocument GetParent()
    {
        return parent;
    }

    public SelectorMatcher GetLogger()
    {
        return logger;
    }

    /// <summary>
    /// Uses a placeholder locator (line and column -1, offsets 0, no source) when the caller has no
    /// position.
    /// </summary>
    public void Log(String message)
    {
        Log(message, new DomLocator(-1L, -1L, 0L, 0L, null, null));
    }

    /// <summary>
    /// Always writes to the session logger first, then wraps the message in a ParseError with code
    /// 2 for the matcher if one exists.
    /// </summary>
    public void Log(String message, DomLocator locator)
    {
        LoggerExtensions.LogFailure(Context.GetLogger(), message);
        if (logger != null)
        {
            logger.Matches(new ParseError(2, message, null, null, null, locator));
        }
    }

    /// <summary>
    /// Same path as the string overload, but the ParseError also carries the exception so the
    /// matcher can reach its details.
    /// </summary>
    public void Log(Exception exception, DomLocator locator)
    {
        LoggerExtensions.LogFailure(Context.GetLogger(), exception.Message);
        if (logger != null)
        {
            logger.Matches(new ParseError(2, exception.Message, null, exception, null, locator));
        }
    }

    /// <summary>
    /// The pending, deferred and entries collections are handed out directly, so callers change the
    /// same instances that this parser holds.
    /// </summary>
    public Queue<IStyleLink> GetPending()
    {
        return pending;
    }

    public Queue<IStyleLink> GetDeferred()
    {
        return deferred;
    }

    public List<IStyleLink> GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// Registers the names of the opening, content and closing token kinds once, in that order, and
    /// keeps each id that AddName returns.
    /// </summary>
    internal sealed class TokenIds : FlagSet5
    {
        public static readonly Int32 OpeningToken;

        public static readonly Int32 ContentToken;

        public static readonly Int32 ClosingToken;

        private static readonly FlagSet5.FlagNameList names;

        static TokenIds()
        {
            FlagSet5.FlagNameList list = new FlagSet5.FlagNameList();
            OpeningToken = list.AddName(StringDecoder2.GetString(1580366277));
            ContentToken = list.AddName(StringDecoder2.GetString(1580366294));
            ClosingToken = list.AddName(StringDecoder2.GetString(1580366332));
            // The list is filled completely and only then published through Interlocked.Exchange,
            // so GetNames never sees a list that is half built.
            Interlocked.Exchange<FlagSet5.FlagNameList>(ref names, list);
        }

        protected override FlagSet5.FlagNameList GetNames()
        {
            return names;
        }
    }
}
/// <summary>
/// Insertion-mode rule for the inside of a table section. It returns false when it ignores a token
/// after a parse error, and otherwise returns the result of handling the token, including any
/// reprocessing in another mode.
/// </summary>
internal sealed class InTableMode2 : RuleBase
{
    public override Boolean Matches(HtmlToken token, HtmlTreeBuilder builder)
    {
        if (token.GetKind() == DomTokenKind.StartTag)
        {
            HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)token;
            NullableText name = startTag.GetName(builder.nameTable);
            // For these two start tags the stack is cleared back to the table context before the
            // element is inserted. Mode switches to RuleInstance15, and the formatting marker is
            // pushed after the new element so that later formatting reconstruction stops at it.
            if (Config2.ActionKeys.ActionKey089.Equals(name) || Config2.ActionKeys.ActionKey088.Equals(name))
            {
                builder.ClearStackToTableContext();
                builder.InsertElement(startTag);
                builder.SetInsertionMode(RuleBase.RuleInstance15);
                builder.InsertFormattingMarker();
            }
            else if (Config2.ActionKeys.ActionKey081.Equals(name) || Config2.ActionKeys.ActionKey083.Equals(name) || Config2.ActionKeys.ActionKey082.Equals(name) || Config2.ActionKeys.ActionKey084.Equals(name) || Config2.ActionKeys.ActionKey086.Equals(name) || Config2.ActionKeys.ActionKey085.Equals(name) || Config2.ActionKeys.ActionKey087.Equals(name))
            {
                // Closing the section implicitly needs ActionKey087 in scope; without it the token
                // is dropped with a parse error and nothing is popped.
                if (!builder.IsElementNameInScope(Config2.ActionKeys.ActionKey087))
                {
                    builder.RaiseParseError(this);
                    return false;
                }
                builder.ClearStackToTableContext();
                builder.PopOpenElement();
                builder.SetInsertionMode(RuleBase.RuleInstance13);
                // After popping back to the enclosing mode, the same start tag is replayed there
                // so that it still takes effect.
                return builder.ProcessToken(token);
            }
            else
            {
                return IsAllowed(token, builder);
            }
        }
        else if (token.GetKind() == DomTokenKind.EndTag)
        {
            NullableText name = ((HtmlToken.EndTagToken)token).GetName(builder.nameTable);
            // An explicit end tag for ActionKey087 closes the section but is not replayed, because
            // it has been fully handled here.
            if (Config2.ActionKeys.ActionKey087.Equals(name))
            {
                if (!builder.IsElementNameInScope(Config2.ActionKeys.ActionKey087))
                {
                    builder.RaiseParseError(this);
                    return false;
                }
                builder.ClearStackToTableContext();
                builder.PopOpenElement();
                builder.SetInsertionMode(RuleBase.RuleInstance13);
            }
            else if (Config2.ActionKeys.ActionKey080.Equals(name))
            {
                if (!builder.IsElementNameInScope(Config2.ActionKeys.ActionKey087))
                {
                    builder.RaiseParseError(this);
                    return false;
                }
                builder.ClearStackToTableContext();
                builder.PopOpenElement();
                builder.SetInsertionMode(RuleBase.RuleInstance13);
                return builder.ProcessToken(token);
            }
            else if (Config2.ActionKeys.ActionKey084.Equals(name) || Config2.ActionKeys.ActionKey086.Equals(name) || Config2.ActionKeys.ActionKey085.Equals(name))
            {
                // Both the named element and ActionKey087 must be in scope; if either check fails,
                // the token is ignored with an error before the stack is touched.
                if (!builder.IsElementNameInScope(name))
                {
                    builder.RaiseParseError(this);
                    return false;
                }
                if (!builder.IsElementNameInScope(Config2.ActionKeys.ActionKey087))
                {
                    builder.RaiseParseError(this);
                    return false;
                }
                builder.ClearStackToTableContext();
                builder.PopOpenElement();
                builder.SetInsertionMode(RuleBase.RuleInstance13);
                return builder.ProcessToken(token);
            }
            else if (Config2.ActionKeys.ActionKey008.Equals(name) || Config2.ActionKeys.ActionKey081.Equals(name) || Config2.ActionKeys.ActionKey083.Equals(name) || Config2.ActionKeys.ActionKey082.Equals(name) || Config2.ActionKeys.ActionKey001.Equals(name) || Config2.ActionKeys.ActionKey088.Equals(name) || Config2.ActionKeys.ActionKey089.Equals(name))
            {
                builder.RaiseParseError(this);
                return false;
            }
            else
            {
                return IsAllowed(token, builder);
            }
        }
        else
        {
            return IsAllowed(token, builder);
        }

        return true;
    }

    /// <summary>
    /// Fallback for tokens this mode does not handle: they go to RuleInstance09, and its result is
    /// returned unchanged.
    /// </summary>
    public override Boolean IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
    {
        RuleBase rule = RuleBase.RuleInstance09;
        return rule.Matches(token, builder);
    }
}
/// <summary>
/// Binary record whose payload follows a marker byte of 1; the same marker is written on save and
/// checked on load.
/// </summary>
internal sealed class ContentSerializer : BinaryRecord10
{
    /// <summary>
    /// Starts as an empty list so that ReadContent can fill it in place; if SetContent is passed
    /// null, WriteContent throws.
    /// </summary>
    private EntryList2 content = new EntryList2();

    public ContentSerializer()
    {
    }

    internal EntryList2 GetContent()
    {
        return content;
    }

    internal void SetContent(EntryList2 value)
    {
        content = value;
    }

    /// <summary>
    /// Any first byte other than 1 is an error, and an exception is thrown before any payload is
    /// read.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        if (reader.ReadByte() != 1)
        {
            throw new Exception(StringDecoder2.GetString(1579471125));
        }
        GetContent().ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        if (GetContent() == null)
        {
            throw new Exception(StringDecoder2.GetString(1579471343));
        }
        writer.Write((Byte)1);
        GetContent().Write(writer);
    }

    /// <summary>
    /// Consumes the marker byte when it is 1. Otherwise it moves the stream back one byte so that
    /// the next read sees that byte again, which needs a seekable base stream.
    /// </summary>
    public Boolean TryReadPresence(BinaryReader reader)
    {
        if (reader.ReadByte() != 1)
        {
            reader.BaseStream.Position -= 1L;
            return false;
        }

        return true;
    }
}
/// <summary>
/// Chooses at construction how a fillable resource becomes a graphics state. Exactly one of the two
/// fields is set, and Resolve checks which one it is.
/// </summary>
internal sealed class ResourceResolver6
{
    private readonly SyntaxHandler generator;

    private readonly RenderOperation operation;

    /// <summary>
    /// A BlockNode2 resource is wrapped in a RenderOperation; any other resource gets a
    /// SyntaxHandler from SyntaxHandler.Create.
    /// </summary>
    public ResourceResolver6(FillableResource resource)
    {
        BlockNode2 block = resource as BlockNode2;
        if (block != null)
        {
            operation = new RenderOperation(block);
        }
        else
        {
            generator = SyntaxHandler.Create(resource);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public GraphicsState6 Resolve(EvaluationContext2 context)
    {
        if (operation != null)
        {
            return operation.Process(context);
        }
        else
        {
            return generator.Generate(context);
        }
    }
}
/// <summary>
/// Converts preserveAspectRatio text into an align code and a meet-or-slice code, using the
/// attribute's default string when the input cannot be used.
/// </summary>
internal sealed class AspectRatioParser : ConverterBase4<AnimatedPreserveAspectRatio, SvgAspectRatio>
{
    /// <summary>
    /// Align keywords map to codes 1 to 10 and meet-or-slice keywords map to codes 1 and 2.
    /// </summary>
    public static readonly Dictionary<String, UInt16> AlignValues;

    public static readonly Dictionary<String, UInt16> MeetOrSliceValues;

    private String defaultAlign;

    private String defaultMeetOrSlice;

    static AspectRatioParser()
    {
        AlignValues = [];
        AlignValues.Add(StringDecoder2.GetString(1580699529), (UInt16)1);
        AlignValues.Add(StringDecoder2.GetString(1580336920), (UInt16)2);
        AlignValues.Add(StringDecoder2.GetString(1580336937), (UInt16)3);
        AlignValues.Add(StringDecoder2.GetString(1580336958), (UInt16)4);
        AlignValues.Add(StringDecoder2.GetString(1580337103), (UInt16)5);
        AlignValues.Add(StringDecoder2.GetString(1580337116), (UInt16)6);
        AlignValues.Add(StringDecoder2.GetString(1580337133), (UInt16)7);
        AlignValues.Add(StringDecoder2.GetString(1580337122), (UInt16)8);
        AlignValues.Add(StringDecoder2.GetString(1580337139), (UInt16)9);
        AlignValues.Add(StringDecoder2.GetString(1580337024), (UInt16)10);
        MeetOrSliceValues =
        [];
        MeetOrSliceValues.Add(StringDecoder2.GetString(1580409787), (UInt16)1);
        MeetOrSliceValues.Add(StringDecoder2.GetString(1580448251), (UInt16)2);
    }

    /// <summary>
    /// Splits the default value on spaces and drops empty entries, taking the first token as align
    /// and the second as meet-or-slice; the default string must hold at least two tokens.
    /// </summary>
    private void LoadDefaults()
    {
        String[] parts = GetDefaultValue().Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        defaultAlign = parts[0];
        defaultMeetOrSlice = parts[1];
    }

    private String GetDefaultAlign()
    {
        if (defaultAlign == null)
        {
            LoadDefaults();
        }

        return defaultAlign;
    }

    private String GetDefaultMeetOrSlice()
    {
        if (defaultAlign == null)
        {
            LoadDefaults();
        }

        return defaultMeetOrSlice;
    }

    /// <summary>
    /// Null, an empty string, or more than two tokens all give both defaults. A single token
    /// replaces only align. For example, "a b c" has three tokens, so both values come from the
    /// defaults.
    /// </summary>
    internal override AnimatedPreserveAspectRatio Parse(String value)
    {
        String align;
        String meetOrSlice;
        if (value == null)
        {
            align = GetDefaultAlign();
            meetOrSlice = GetDefaultMeetOrSlice();
        }
        else
        {
            String[] parts = value.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 2 || parts.Length < 1)
            {
                align = GetDefaultAlign();
                meetOrSlice = GetDefaultMeetOrSlice();
            }
            else if (parts.Length == 1)
            {
                align = parts[0];
                meetOrSlice = GetDefaultMeetOrSlice();
            }
            else
            {
                align = parts[0];
                meetOrSlice = parts[1];
            }
        }

        // If either keyword is unknown, both are reset to the defaults, including one that was
        // valid, so the table lookups below cannot miss unless the defaults themselves are
        // unknown.
        if (!AlignValues.ContainsKey(align) || !MeetOrSliceValues.ContainsKey(meetOrSlice))
        {
            align = GetDefaultAlign();
            meetOrSlice = GetDefaultMeetOrSlice();
        }

        UInt16 alignValue = AlignValues[align];
        UInt16 meetOrSliceValue = MeetOrSliceValues[meetOrSlice];
        return Convert(new SvgAspectRatio(alignValue, meetOrSliceValue));
    }

    protected override AnimatedPreserveAspectRatio Create(SvgAspectRatio value, Func<SvgAspectRatio, SvgAspectRatio> transform)
    {
        return new AnimatedPreserveAspectRatio(value, this.CreateConverter<SvgAspectRatio>());
    }

    protected override void SetBaseValue(SvgAspectRatio value)
    {
        SvgAspectRatio baseValue = GetTypedValue().BaseVal;
        baseValue.Align = value.Align;
        GetTypedValue().BaseVal.MeetOrSlice = value.MeetOrSlice;
    }
}
/// <summary>
/// Colour blend step with a scalar form and a vector form.
/// </summary>
internal sealed class ColorTransformer : TransformBase
{
    /// <summary>
    /// The result is the source colour premultiplied by its own alpha, and destination values are
    /// not read; for example, source (0.5, 1, 0, 0.5) gives (0.25, 0.5, 0, 0.5).
    /// </summary>
    public override void Transform(Single sourceR, Single sourceG, Single sourceB, Single sourceA, Single destR, Single destG, Single destB, Single destA, out Single resultR, out Single resultG, out Single resultB, out Single resultA)
    {
        resultR = sourceA * sourceR;
        resultG = sourceA * sourceG;
        resultB = sourceA * sourceB;
        resultA = sourceA;
    }

    /// <summary>
    /// Multiplies source and destination RGB one component at a time and keeps the source alpha;
    /// for example, (0.5, 1, 0, a) with (0.5, 0.5, 1, b) gives (0.25, 0.5, 0, a).
    /// </summary>
    public override Vector4 Transform(Vector4 source, Vector4 destination)
    {
        return new Vector4(new Vector3(source.X, source.Y, source.Z) * new Vector3(destination.X, destination.Y, destination.Z), source.W);
    }
}
/// <summary>
/// Adds an elliptical arc to a path that begins at the current pen position, then moves the pen to
/// where the arc ends.
/// </summary>
internal sealed class ArcRenderer2 : IRenderBinder
{
    private Formula2 horizontalRadius;

    private Formula startAngle;

    private Formula endAngle;

    private Formula2 verticalRadius;

    public void Bind(IPaintState state, ClosedPath path)
    {
        // If either radius evaluated against the box has magnitude below 1, the method returns
        // without adding a segment or moving the pen.
        if (Math.Abs(GetHorizontalRadius().Evaluate(state.GetBox())) < 1d || Math.Abs(GetVerticalRadius().Evaluate(state.GetBox())) < 1d)
        {
            return;
        }

        Double radiusX;
        Double radiusY;
        // Angles are used as radians by Math.Sin and Math.Cos and converted to degrees only when
        // they are passed to ArcPathBuilder.
        Double start = GetStartAngle().EvaluateRounded(state.GetBox());
        Double theta;
        ArcPathBuilder arc;
        Double end = GetEndAngle().EvaluateRounded(state.GetBox());
        Double centerX, left, top;
        PointF origin = state.GetOrigin();
        radiusX = state.GetPosition(GetHorizontalRadius(), false);
        radiusY = state.GetPosition(GetVerticalRadius(), true);
        // Finds the angle on the ellipse for the start point, so that the centre can be placed
        // with the arc starting at the current origin.
        theta = Math.Atan2(1 / radiusX * Math.Sin(start), 1 / radiusY * Math.Cos(start));
        // Example: both radii 10 and start 0 give theta = atan2(0, 0.1) = 0, so the centre is
        // (originX - 10, originY), the rectangle is (originX - 20, originY - 10) and its size is
        // 20 by 20.
        centerX = origin.X - radiusY * Math.Cos(theta);
        Double centerY = origin.Y - radiusX * Math.Sin(theta);
        left = centerX - radiusY;
        top = centerY - radiusX;
        arc = new ArcPathBuilder(new System.Drawing.RectangleF((Single)left, (Single)top, (Single)(radiusY * 2), (Single)(radiusX * 2)), AngleConverter.ToDegrees(start), AngleConverter.ToDegrees(end));
        path.AddSegments(arc);
        // Moving the origin to the arc's end point lets the next binder continue the path from
        // there.
        state.SetOrigin(arc.EndPoint());
    }

    internal Formula2 GetHorizontalRadius()
    {
        return horizontalRadius;
    }

    internal void SetHorizontalRadius(Formula2 value)
    {
        horizontalRadius = value;
    }

    internal Formula2 GetVerticalRadius()
    {
        return verticalRadius;
    }

    internal void SetVerticalRadius(Formula2 value)
    {
        verticalRadius = value;
    }

    internal Formula GetStartAngle()
    {
        return startAngle;
    }

    internal void SetStartAngle(Formula value)
    {
        startAngle = value;
    }

    internal Formula GetEndAngle()
    {
        return endAngle;
    }

    internal void SetEndAngle(Formula value)
    {
        endAngle = value;
    }
}
[Serializable]
internal sealed class TypeSpecSerializer : ProcessorSet
{
    private Boolean initialized = false;

    public TypeSpecSerializer()
    {
        Boolean needsInit = !initialized;
        if (needsInit)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public TypeSpecSerializer(SerializationInfo info, StreamingContext context)
    {
    }

    public override String GetKindName()
    {
        return StringDecoder2.GetString(1580631674);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[] { typeof(ProtocolMessage), typeof(ProtocolMessage) };
    }

    /// <summary>
    /// OR operator on two operands of matching type, with flags checked before integers; every
    /// branch returns true, including the error branch.
    /// </summary>
    public override Boolean Process(ExecutionContext context)
    {
        Boolean result = context.CheckTypes(typeof(SerializableFlag), typeof(SerializableFlag));
        if (result)
        {
            // Two PeekTmr calls give the first and then the second operand, and the OR of their
            // Enabled values is appended.
            SerializableFlag first = context.PeekTmr();
            SerializableFlag second = context.PeekTmr();
            context.Append(second.GetEnabled() | first.GetEnabled());
        }
        else
        {
            Boolean isInteger = context.CheckTypes(typeof(IntegerValue6), typeof(IntegerValue6));
            if (isInteger)
            {
                // For integer operands, the bitwise OR of the two int values is appended.
                IntegerValue6 first = context.PeekSsp();
                IntegerValue6 second = context.PeekSsp();
                context.Append(second.GetIntValue() | first.GetIntValue());
            }
            else
            {
                // Operands of any other type combination are reported through SendError, and
                // nothing is appended.
                ProtocolMessage.SendError(context, new NameOnlyHandler());
            }
        }

        return true;
    }
}
/// <summary>
/// Template element that keeps its owner's registry in step with its own lifetime.
/// </summary>
internal sealed class TemplateElement2 : TemplateElementBase
{
    /// <summary>
    /// Registers with the owner only after the base registration has finished.
    /// </summary>
    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        GetOwner().Register(this);
    }

    /// <summary>
    /// Unregisters from the owner after the base exit logic has run.
    /// </summary>
    internal override void Exit()
    {
        base.Exit();
        GetOwner().Unregister(this);
    }

    public override String GetLocalName()
    {
        return StringDecoder2.GetString(1580656573);
    }

    public override Int32 GetElementId()
    {
        return 52;
    }
}
/// <summary>
/// Display and editing flags plus nested style and layout settings, read from the child elements of
/// an XML node.
/// </summary>
internal sealed class XmlSettings5
{
    private Boolean visible;

    private Boolean locked;

    private Boolean hidden;

    private Boolean selected;

    private Boolean expanded;

    private Boolean readOnly;

    private PageOptions style;

    private FileDates layout;

    internal Boolean GetVisible()
    {
        return visible;
    }

    internal void SetVisible(Boolean value)
    {
        visible = value;
    }

    internal Boolean GetLocked()
    {
        return locked;
    }

    internal void SetLocked(Boolean value)
    {
        locked = value;
    }

    internal Boolean GetHidden()
    {
        return hidden;
    }

    internal void SetHidden(Boolean value)
    {
        hidden = value;
    }

    internal Boolean GetSelected()
    {
        return selected;
    }

    internal void SetSelected(Boolean value)
    {
        selected = value;
    }

    internal Boolean GetExpanded()
    {
        return expanded;
    }

    internal void SetExpanded(Boolean value)
    {
        expanded = value;
    }

    internal Boolean GetReadOnly()
    {
        return readOnly;
    }

    internal void SetReadOnly(Boolean value)
    {
        readOnly = value;
    }

    internal PageOptions GetStyle()
    {
        return style;
    }

    internal void SetStyle(PageOptions value)
    {
        style = value;
    }

    internal FileDates GetLayout()
    {
        return layout;
    }

    internal void SetLayout(FileDates value)
    {
        layout = value;
    }

    /// <summary>
    /// Every field starts at its default (false or null), and only children that are recognised and
    /// parse correctly change it.
    /// </summary>
    internal static XmlSettings5 FromXml(XmlNode node)
    {
        XmlSettings5 result = new XmlSettings5();
        ReadChildren(node, result);
        return result;
    }

    /// <summary>
    /// Child names are compared with OrdinalIgnoreCase. Unknown children are skipped, and when a
    /// name appears twice, the later child overwrites the earlier one.
    /// </summary>
    private static void ReadChildren(XmlNode node, XmlSettings5 settings)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580952786), StringComparison.OrdinalIgnoreCase))
            {
                Boolean visibleValue;
                // Boolean.TryParse accepts only "true" or "false" in any case, with optional
                // surrounding spaces; other text leaves the flag unchanged.
                if (Boolean.TryParse(child.InnerText, out visibleValue))
                {
                    settings.SetVisible(visibleValue);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581216303), StringComparison.OrdinalIgnoreCase))
            {
                Boolean lockedValue;
                if (Boolean.TryParse(child.InnerText, out lockedValue))
                {
                    settings.SetLocked(lockedValue);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580952807), StringComparison.OrdinalIgnoreCase))
            {
                Boolean hiddenValue;
                if (Boolean.TryParse(child.InnerText, out hiddenValue))
                {
                    settings.SetHidden(hiddenValue);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580676423), StringComparison.OrdinalIgnoreCase))
            {
                Boolean selectedValue;
                if (Boolean.TryParse(child.InnerText, out selectedValue))
                {
                    settings.SetSelected(selectedValue);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581219273), StringComparison.OrdinalIgnoreCase))
            {
                Boolean expandedValue;
                if (Boolean.TryParse(child.InnerText, out expandedValue))
                {
                    settings.SetExpanded(expandedValue);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580952826), StringComparison.OrdinalIgnoreCase))
            {
                Boolean readOnlyValue;
                if (Boolean.TryParse(child.InnerText, out readOnlyValue))
                {
                    settings.SetReadOnly(readOnlyValue);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581219389), StringComparison.OrdinalIgnoreCase))
            {
                // Style and layout are built by their own FromXml readers from the whole child
                // element.
                settings.SetStyle(PageOptions.FromXml(child));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580952708), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetLayout(FileDates.FromXmlNode(child));
            }
        }
    }
}
/// <summary>
/// Static left and top values shared across the whole process; any setter call changes what every
/// reader sees.
/// </summary>
internal class GlobalCounters
{
    protected internal static Int32 Left;

    protected internal static Int32 Top;

    public static void SetLeft(Int32 value)
    {
        Left = value;
    }

    public static void SetTop(Int32 value)
    {
        Top = value;
    }
}
/// <summary>
/// Provides the fixed base name that AutoNumberedName uses when no name is given.
/// </summary>
internal sealed class DefaultNameProvider6 : AutoNumberedName
{
    protected override String GetDefaultName()
    {
        return StringDecoder2.GetString(1580693193);
    }
}
