/*
 * These helpers turn document-model elements into objects built by a shared graphics factory.
 * ShapeConverter walks an element tree depth-first: it converts a container's children first, then
 * builds the container's node from them. ShapeRecorder queues, for each path element that has an
 * appearance, a swap of that element for a group holding the resized appearance, and performs the
 * swaps only when FlushPendingShapes runs. ValueConverter3 mixes a color and an opacity over a
 * backdrop and casts the result, and also builds random hex-style strings and wraps Base64 text in
 * a stream. KindNames maps line styles to table strings and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

internal static class ValueConverter3
{
    /// <summary>
    /// The mixed value is cast to uint before being formatted, so the text uses invariant-culture
    /// digits.
    /// </summary>
    public static string FormatValue(PageSizeKind color, float opacity, PageSizeKind backdrop)
    {
        return ((uint)new PageLayout7(color, opacity).MixWith(backdrop)).ToString(CultureHolder2.Invariant);
    }

    public static long ComputeLong(PageSizeKind color, double opacity, PageSizeKind backdrop)
    {
        return (long)new PageLayout7(color, opacity).MixWith(backdrop);
    }

    public static uint ComputeUInt(PageSizeKind color, double opacity, PageSizeKind backdrop)
    {
        return (uint)new PageLayout7(color, opacity).MixWith(backdrop);
    }

    /// <summary>
    /// An empty gray color gives 0 without any mixing. Otherwise its value, converted to points, is
    /// used as the opacity of a Gray PageLayout7 mixed over the backdrop.
    /// </summary>
    public static int ComputeInt(GrayColor grayColor, PageSizeKind backdrop)
    {
        if (grayColor.IsEmpty())
        {
            return 0;
        }

        var value = grayColor.GetValue().ConvertTo(Unit.Point);

        var tempOpacity = new PageLayout7(PageSizeKind.Gray, value);

        return (int)tempOpacity.MixWith(backdrop);
    }

    /// <summary>
    /// An empty gray color gives 0.0 whatever unit is asked for.
    /// </summary>
    public static double ComputeDouble(GrayColor grayColor, Unit unit)
    {
        if (grayColor.IsEmpty())
        {
            return 0.0;
        }

        return grayColor.GetValue().ConvertTo(unit);
    }

    /// <summary>
    /// Uses length / 2 random bytes, each formatted with a format string from the table. An odd
    /// length appends one more value from RandomSource.Next(16): length 5 uses 2 bytes plus one
    /// extra value, while length 4 uses 2 bytes only. A negative length makes the byte array
    /// allocation throw OverflowException.
    /// </summary>
    public static string ToHexString(int length)
    {
        byte[] bytes = RandomSource.NextBytes(new byte[length / 2].Length);
        string result = string.Concat(bytes.Select(value => value.ToString(StringTable5.Lookup(-844782588))).ToArray());
        if (length % 2 == 0)
        {
            return result;
        }

        int nibble = RandomSource.Next(16);
        return result + nibble.ToString(StringTable5.Lookup(-844883963));
    }

    /// <summary>
    /// Convert.FromBase64String throws FormatException on text that is not valid Base64. The
    /// returned stream reads the decoded bytes from position 0.
    /// </summary>
    public static Stream DecodeBase64Stream(string text)
    {
        return new MemoryStream(Convert.FromBase64String(text));
    }
}

internal static class KindNames
{
    /// <summary>
    /// A style outside the five cases throws ArgumentException.
    /// </summary>
    public static string KindToName(Border.LineStyle lineStyle)
    {
        switch (lineStyle)
        {
            case Border.LineStyle.Solid:
                return StringTable5.Lookup(-844906573);

            case Border.LineStyle.Dashed:
                return StringTable5.Lookup(-844998182);

            case Border.LineStyle.Beveled:
                return StringTable5.Lookup(-844726744);

            case Border.LineStyle.Inset:
                return StringTable5.Lookup(-845107907);

            case Border.LineStyle.Underline:
                return StringTable5.Lookup(-844747028);
        }

        throw new ArgumentException(StringTable5.Lookup(-845015779));
    }

    /// <summary>
    /// Comparison uses string ==, which is ordinal and case-sensitive, against the same table
    /// strings that KindToName returns. On no match the out value is still set to Solid, so callers
    /// must check the return value rather than the style.
    /// </summary>
    public static bool TryParseKind(string s, out Border.LineStyle lineStyle)
    {
        if (s == StringTable5.Lookup(-844906573))
        {
            lineStyle = Border.LineStyle.Solid;
            return true;
        }

        if (s == StringTable5.Lookup(-844998182))
        {
            lineStyle = Border.LineStyle.Dashed;
            return true;
        }

        if (s == StringTable5.Lookup(-844726744))
        {
            lineStyle = Border.LineStyle.Beveled;
            return true;
        }

        if (s == StringTable5.Lookup(-845107907))
        {
            lineStyle = Border.LineStyle.Inset;
            return true;
        }

        if (s == StringTable5.Lookup(-844747028))
        {
            lineStyle = Border.LineStyle.Underline;
            return true;
        }

        lineStyle = Border.LineStyle.Solid;
        return false;
    }

    public static bool TryParseKindIgnoreCase(string s, out Border.LineStyle lineStyle)
    {
        // ToLowerInvariant ignores the current culture. A null s throws NullReferenceException before any
        // comparison.
        var lowerString = s.ToLowerInvariant();
        // A match needs the lowercased input to equal a table string exactly.
        if (lowerString == StringTable5.Lookup(-844906573))
        {
            lineStyle = Border.LineStyle.Solid;
            return true;
        }

        if (lowerString == StringTable5.Lookup(-844998182))
        {
            lineStyle = Border.LineStyle.Dashed;
            return true;
        }

        if (lowerString == StringTable5.Lookup(-844726744))
        {
            lineStyle = Border.LineStyle.Beveled;
            return true;
        }

        if (lowerString == StringTable5.Lookup(-845107907))
        {
            lineStyle = Border.LineStyle.Inset;
            return true;
        }

        if (lowerString == StringTable5.Lookup(-844747028))
        {
            lineStyle = Border.LineStyle.Underline;
            return true;
        }

        lineStyle = Border.LineStyle.Solid;
        return false;
    }
}

/// <summary>
/// The tree is changed only in FlushPendingShapes, never during CollectShape.
/// </summary>
internal sealed class ShapeRecorder : ElementVisitor
{
    /// <summary>
    /// This is the current target group. CollectShape records whatever value it holds at call time
    /// as the parent, so SetTarget must come before CollectShape.
    /// </summary>
    private GroupElement2 lfx;
    /// <summary>
    /// Each entry is a triple: [0] the parent, [1] the original element, [2] its replacement group.
    /// </summary>
    private List<Container3[]> pfprAppearances = new List<Container3[]>();

    public ShapeRecorder()
    {
    }

    /// <summary>
    /// Each recorded element is removed from its recorded parent and its replacement is added to
    /// that parent. The list is then cleared so a later flush does not repeat the swaps.
    /// </summary>
    public override void FlushPendingShapes(ResizableBox box)
    {
        foreach (var pfpr in pfprAppearances)
        {
            pfpr[0].RemoveChild(pfpr[1]);
            pfpr[0].AddChild(pfpr[2]);
        }
        pfprAppearances.Clear();
    }

    public override void SetTarget(GroupElement2 group)
    {
        lfx = group;
    }

    /// <summary>
    /// Clears the target whatever group is passed in.
    /// </summary>
    public override void ClearTarget(GroupElement2 group)
    {
        lfx = null;
    }

    /// <summary>
    /// Elements with no appearance are skipped. Otherwise a new group receives the appearance
    /// resized to the element's measured bounds.
    /// </summary>
    public override void CollectShape(PathElement element)
    {
        if (element.GetAppearance() != null)
        {
            GroupElement2 group = new GroupElement2();
            RectangleF bounds = PagedLayoutBuilder.MeasureBounds(element);
            group.SetContent(PagedLayoutBuilder.ResizeForPage(element.GetAppearance(), bounds));
            Container3[] segment = new Container3[3];
            segment[0] = lfx;
            segment[1] = element;
            segment[2] = group;
            pfprAppearances.Add(segment);
        }
    }
}

internal sealed class ShapeConverter
{
    /// <summary>
    /// A single factory instance is fetched once when the type initializes and is shared by all
    /// conversions.
    /// </summary>
    private static readonly IGraphicsFactory adapter = ShapeFactory4.GetInstance();

    /// <summary>
    /// Leaf types are tested first. Anything that is neither a leaf nor a Container3 throws
    /// ArgumentException. For a container, all children are converted recursively before its own
    /// type is dispatched, so a container of an unlisted subtype has its children converted and
    /// then throws. With several matching types, the first test in order wins.
    /// </summary>
    public static CommandResult ConvertShape(Element4 o)
    {
        if (o is QuadShape)
        {
            return ConvertFigura((QuadShape)o);
        }
        else if (o is TextElement)
        {
            return ConvertText((TextElement)o);
        }
        else if (o is ImageElement5)
        {
            return ConvertImage((ImageElement5)o);
        }
        else if (o is BitmapElement)
        {
            return ConvertFreeText((BitmapElement)o);
        }
        else if (o is AttributeElement)
        {
            return ConvertPolyline((AttributeElement)o);
        }
        else if (!(o is Container3))
        {
            throw new ArgumentException(StringTable5.Lookup(-843613102) + o);
        }

        Container3 po = (Container3)o;
        CommandResult[] children = GetLfxChildren(po);
        if (o is AncestorNode)
        {
            return ConvertArea((AncestorNode)o, children);
        }
        else if (o is ResizableBox)
        {
            return ConvertCurve((ResizableBox)o, children);
        }
        else if (o is GroupElement2)
        {
            return ConvertGraphicsGroup((GroupElement2)o, children);
        }
        else if (o is PathElement)
        {
            return ConvertGraphicsElement((PathElement)o, children);
        }
        else if (o is PathBuilder7)
        {
            return ConvertTextFragmentGroup((PathBuilder7)o, children);
        }
        else
        {
            throw new ArgumentException(StringTable5.Lookup(-843613102) + o);
        }
    }

    private static TextShape ConvertPolyline(AttributeElement element)
    {
        return adapter.MeasureText(element.GetText(), element.GetLocation().X, element.GetLocation().Y);
    }

    /// <summary>
    /// Only the converted children are passed on; nothing from the area itself is read.
    /// </summary>
    private static LayoutGroup ConvertArea(AncestorNode area, CommandResult[] children)
    {
        return adapter.CreatePen(children);
    }

    /// <summary>
    /// An IOException from the factory is rethrown as ParseException4 with the original as its
    /// inner exception; other exceptions pass through unchanged.
    /// </summary>
    private static FontRecord3 ConvertImage(ImageElement5 image)
    {
        PointF location = image.GetLocation();
        try
        {
            return adapter.CreateImage(location.X, location.Y, image.GetSize().Width, image.GetSize().Height, image.GetBytes());
        }
        catch (IOException ex)
        {
            throw new ParseException4(StringTable5.Lookup(-843613169), ex);
        }
    }

    private static GlyphBox ConvertText(TextElement text)
    {
        var fontInfo = text.GetFont();
        // The font size is truncated to int for the font-path lookup, but the full size goes to
        // the layout. For example, a size of 10.5 looks up size 10 yet lays out at 10.5.
        string fontPath = CharacterClassifier.FindFontPath(fontInfo.FontName(), (int)fontInfo.Size(), fontInfo.Style());
        Color2 color = ToColor(text.GetColor());
        PointF position = text.GetPosition();

        return adapter.CreateTextLayout(text.GetText(), color,
            position.X, position.Y, fontPath, fontInfo.Style(), fontInfo.Size(), Alignment4.Left);
    }

    private static ImageElement6 ConvertFreeText(BitmapElement freeText)
    {
        var movedPoints = freeText.GetPoints();
        var movedreeTextPoints = new PointCoord[movedPoints.Count];
        for (int i = 0; i < movedPoints.Count; i++)
        {
            movedreeTextPoints[i] = ToWinPoint(movedPoints[i]);
        }

        // Each point is converted through the factory before the gradient is built.
        return adapter.CreateGradient(ToColor(freeText.GetColor()), movedreeTextPoints);
    }

    /// <summary>
    /// A null color maps to null, which TranslateContents treats as "no paint".
    /// </summary>
    private static Color2 ToColor(ColorValue6 value)
    {
        if (value == null)
        {
            return null;
        }

        return adapter.CreateColor(value.GetAlpha(), value.GetRed(), value.GetGreen(), value.GetBlue());
    }

    /// <summary>
    /// The four vertices are passed in cubic-curve order: start, first control, second control,
    /// end.
    /// </summary>
    private static CurveNode ConvertFigura(QuadShape figura)
    {
        var curve = figura.GetShape();
        var vertices = new PointCoord[4];
        vertices[0] = ToWinPoint(curve.GetStart());
        vertices[1] = ToWinPoint(curve.GetControl1());
        vertices[2] = ToWinPoint(curve.GetControl2());
        vertices[3] = ToWinPoint(curve.GetEnd());

        return adapter.CreatePath(vertices, ToColor(figura.GetStyle()));
    }

    private static OptionFlag2 ConvertTextFragmentGroup(PathBuilder7 group, CommandResult[] children)
    {
        OptionFlag2 result = adapter.CreateOption(children);
        result.SetEnabled(group.IsEnabled());
        return result;
    }

    private static StyledNode ConvertGraphicsElement(PathElement element, CommandResult[] children)
    {
        // The surface starts with Color2.Empty. The pen and fill are then set from the element,
        // and either becomes null when it cannot be translated.
        StyledNode result = adapter.CreateSurface(Color2.Empty, children);
        result.SetPen(TranslateLine(element.GetPen()));
        result.SetFill(TranslateContents(element.GetFill()));
        result.SetOpacity(element.GetOpacity());
        return result;
    }

    /// <summary>
    /// Returns null when there is no line or its source yields no paint, so a stroke exists only
    /// with a usable solid color. A dash pattern is applied only for DashStyle.Custom.
    /// </summary>
    private static StrokeStyle TranslateLine(PenSettings line)
    {
        if (line == null)
        {
            return null;
        }

        ValueHolder5 content = TranslateContents(line.GetSource());
        if (content == null)
        {
            return null;
        }
        StrokeStyle result = adapter.CreateTransform(content, line.GetWidth());
        result.SetDashStyle(line.GetDashStyle());
        if (line.GetDashStyle() == System.Drawing.Drawing2D.DashStyle.Custom)
        {
            result.SetDashPattern(line.GetDashPattern());
        }
        result.SetDashOffset(line.GetStartOffset());
        result.SetLineCap(line.GetEndCap());
        result.SetLineJoin(line.GetLineJoin());
        result.SetMiterLimit(line.GetMiterLimit());
        return result;
    }

    /// <summary>
    /// TranslateType accepts five brush kinds, but only Solid gets past the switch below; any other
    /// kind throws ArgumentException after the tag is computed.
    /// </summary>
    private static ValueHolder5 TranslateContents(BrushBase3 area)
    {
        if (area == null)
        {
            return null;
        }

        FillKind tag = TranslateType(area.GetBrushType());

        ColorValue6 color = null;
        switch (area.GetBrushType())
        {
            case BrushType.Solid:
                // A Solid brush must be a ContextBinding, or this cast throws
                // InvalidCastException.
                color = ((ContextBinding)area).GetSource();
                break;
            default:
                throw new ArgumentException(StringTable5.Lookup(-843612981) + area.GetBrushType());
        }

        Color2 cap = ToColor(color);
        if (cap == null)
        {
            return null;
        }

        return adapter.ApplyColor(tag, cap);
    }

    private static FillKind TranslateType(BrushType type)
    {
        switch (type)
        {
            case BrushType.Solid:
                return FillKind.Solid;
            case BrushType.Hatch:
                return FillKind.Hatch;
            case BrushType.Texture:
                return FillKind.Texture;
            case BrushType.LinearGradient:
                return FillKind.LinearGradient;
            case BrushType.PathGradient:
                return FillKind.PathGradient;
            default:
                throw new ArgumentException(StringTable5.Lookup(-843612959) + type);
        }
    }

    /// <summary>
    /// When the group has content, that content is converted as a graphics element with its own
    /// children. The result is then linked back to this group node as its parent.
    /// </summary>
    private static GroupNode4 ConvertGraphicsGroup(GroupElement2 group, CommandResult[] children)
    {
        GroupNode4 result = adapter.CreateBrush(children);

        if (group.GetContent() == null)
        {
            return result;
        }

        CommandResult[] groupChildren = GetLfxChildren(group.GetContent());
        result.SetContent(ConvertGraphicsElement(group.GetContent(), groupChildren));
        result.GetContent().SetParentGroup(result);
        return result;
    }

    private static Size3 ConvertCurve(ResizableBox box, CommandResult[] children)
    {
        return adapter.CreateCurve(box.GetWidth(), box.GetHeight(), children);
    }

    private static PointCoord ToWinPoint(PointF p)
    {
        return adapter.CreateSize(p.X, p.Y);
    }

    /// <summary>
    /// Children are converted in index order through the container's indexer. Each call recurses
    /// into ConvertShape, so recursion depth follows the tree depth.
    /// </summary>
    private static CommandResult[] GetLfxChildren(Container3 po)
    {
        CommandResult[] children = new CommandResult[po.GetCount()];
        for (int i = 0; i < children.Length; i++)
        {
            children[i] = ConvertShape(po[i]);
        }

        return children;
    }
}
