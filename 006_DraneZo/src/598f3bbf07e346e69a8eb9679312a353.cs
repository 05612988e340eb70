/*
 * Walks node trees, holds text runs taken from shapes, and loads images. NodeVisitor5 visits each
 * child node of a known node kind through a dispatcher, which is either itself or another visitor
 * it wraps. TextSegment4 copies a shape's label, position, font and colour data when it is built.
 * Its BuildLeadingSpaces turns the horizontal gap before the run into space characters or a
 * tab-stop record, carrying rounding error from one call to the next. ImageResource2 starts from a
 * one-pixel white bitmap and replaces it with a file found on disk only when the source path
 * carries the marker it strips.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class NodeVisitor5 : NodeVisitor, IVisitor
{
    /// <summary>
    /// Every Visit sends child nodes here instead of recursing directly. With the public
    /// constructor this is the visitor itself; through CreateVisitor it is another visitor, so this
    /// class supplies the traversal order while that visitor handles each node.
    /// </summary>
    private readonly NodeVisitor dispatcher;

    public NodeVisitor5()
    {
        dispatcher = this;
    }

    private NodeVisitor5(NodeVisitor visitor)
    {
        dispatcher = visitor;
    }

    public object Visit(StylePair pair)
    {
        dispatcher.Dispatch(pair.FirstKey());
        // The second key is optional, so it is dispatched only when present.
        if (pair.SecondKey() != null)
        {
            dispatcher.Dispatch(pair.SecondKey());
        }
        return pair;
    }

    public object Visit(WrappedNode3 node)
    {
        dispatcher.Dispatch(node.GetWrapped());
        return node;
    }

    /// <summary>
    /// Leaf kinds such as this one, CastNode, IdentifierNode, OpeningFragmentNode and TextNode8
    /// have no children to dispatch and are returned unchanged.
    /// </summary>
    public object Visit(VisitorAcceptor acceptor)
    {
        return acceptor;
    }

    /// <summary>
    /// Dispatch order is the start node, then the children by ascending index, then the end node
    /// when it is not null.
    /// </summary>
    public object Visit(ElementNode3 node)
    {
        dispatcher.Dispatch(node.GetStart());
        ReadOnlyArray<ProcessorBase> children = node.GetChildren();
        for (int i = 0; i < children.Count; i++)
        {
            dispatcher.Dispatch(children[i]);
        }
        if (node.GetEnd() != null)
        {
            dispatcher.Dispatch(node.GetEnd());
        }
        return node;
    }

    public object Visit(CastNode node)
    {
        return node;
    }

    public object Visit(ExpressionHolder holder)
    {
        dispatcher.Dispatch(holder.GetExpression());
        return holder;
    }

    public object Visit(IdentifierNode node)
    {
        return node;
    }

    public object Visit(AssignmentNode node)
    {
        dispatcher.Dispatch(node.GetTarget());
        dispatcher.Dispatch(node.GetValue());
        return node;
    }

    /// <summary>
    /// End is dispatched before Start, so callbacks see this pair in that order.
    /// </summary>
    public object Visit(NodePair4 pair)
    {
        dispatcher.Dispatch(pair.End());
        dispatcher.Dispatch(pair.Start());
        return pair;
    }

    public object Visit(FilterExpression expression)
    {
        dispatcher.Dispatch(expression.GetOperand());
        ReadOnlyArray<ProcessorBase> filter = expression.GetFilter();
        for (int i = 0; i < filter.Count; i++)
        {
            dispatcher.Dispatch(filter[i]);
        }
        return expression;
    }

    public object Visit(OpeningFragmentNode node)
    {
        return node;
    }

    public object Visit(SpreadWrapper2 wrapper)
    {
        dispatcher.Dispatch(wrapper.GetTarget());
        return wrapper;
    }

    public object Visit(TextNode8 node)
    {
        return node;
    }

    /// <summary>
    /// Wraps the given visitor as the dispatcher, so that visitor receives every child that this
    /// traversal reaches.
    /// </summary>
    public static IVisitor CreateVisitor<TVisitor>(TVisitor visitor) where TVisitor : NodeVisitor, IVisitor
    {
        return new NodeVisitor5(visitor);
    }
}

internal sealed class TextSegment4
{
    internal int Index;
    private bool expanded;
    private bool hidden;
    private float scale;
    private float minWidth;
    private RegionLayout.LayoutGroup style;
    private float opacity;
    private string text;
    private float left;
    private TextPosition owner;
    private float offset;
    private float fontSize;
    private string fontFamily;
    private TextFont font;
    private ElementFlags2 fontStyles;
    private RectangleF bounds;
    private ColorValue9 foreground;
    private ColorValue9 shadow;
    private ElementKey format;
    private MultiLineLabel margins;
    private float height;
    private bool allowsBreak;
    /// <summary>
    /// Both lists are built by the List constructor from the shape's collections, so later changes
    /// to the shape's collections do not reach this segment.
    /// </summary>
    private readonly IList<RegionLayout.LayoutGroup> leadingItems;
    private readonly IList<RegionLayout.LayoutGroup> trailingItems;
    private float indent;
    private float baseline;

    private SizeF size = SizeF.Empty;

    /// <summary>
    /// Returned as the live list by GetBreakpoints, so callers can add to it directly.
    /// </summary>
    private List<float[]> breakpoints = new List<float[]>();

    /// <summary>
    /// The constructor first sets allowsBreak to true and scale to 1, then overwrites both with the
    /// shape's values further down.
    /// </summary>
    internal TextSegment4(ShapeElement3 shape, TextPosition position)
    {
        allowsBreak = true;
        scale = 1f;
        text = shape.GetLabel();
        Index = shape.GetLineWeight();
        hidden = shape.IsEnabled();
        left = shape.GetLocation().X;
        owner = position;
        offset = shape.GetRadius();
        style = shape.GetAnchor();
        font = shape.GetStyle();
        bounds = shape.GetBounds2();
        foreground = shape.GetModelFill();
        shadow = shape.GetFillStyle();
        allowsBreak = shape.IsActive();
        format = shape.GetModel().GetFormat();
        margins = shape.GetModel().GetMargins();
        height = shape.GetScaleFactor();
        expanded = shape.IsSelected3();
        scale = shape.GetZoom();
        minWidth = shape.GetBaseWidth();
        leadingItems = new List<RegionLayout.LayoutGroup>(shape.GetChildren());
        trailingItems = new List<RegionLayout.LayoutGroup>(shape.GetPorts());
        // The measured label size is replaced by the whole bounds size once it is wider than the
        // bounds. For example, a label measuring 120x14 inside 100x20 bounds becomes 100x20, which
        // changes the height as well.
        size = shape.GetStyle().GetTextSize(shape.GetLabel());
        if (size.Width > bounds.Size.Width)
        {
            size = bounds.Size;
        }
    }

    internal bool GetHidden()
    {
        return hidden;
    }

    internal void SetHidden(bool hidden)
    {
        this.hidden = hidden;
    }

    public bool GetExpanded()
    {
        return expanded;
    }

    public void SetExpanded(bool expanded)
    {
        this.expanded = expanded;
    }

    internal float GetScale()
    {
        return scale;
    }

    internal void SetScale(float scale)
    {
        this.scale = scale;
    }

    public List<float[]> GetBreakpoints()
    {
        return breakpoints;
    }

    internal float GetMinWidth()
    {
        return minWidth;
    }

    internal RegionLayout.LayoutGroup GetStyle()
    {
        return style;
    }

    /// <summary>
    /// Requires a TextSegment4 that passes IsEquivalentTo. Under the current layout engine, the
    /// formats are compared with ElementKey.AreEqual when the engine is primary-aligned or its
    /// alignment is the default. In every other case the segments match only when both formats are
    /// null.
    /// </summary>
    internal bool IsSameAs(object obj)
    {
        TextSegment4 other;
        if ((other = obj as TextSegment4) == null || !IsEquivalentTo(other))
        {
            return false;
        }
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        if (settings.IsPrimaryAligned() || settings.GetAlignment() == default)
        {
            return ElementKey.AreEqual(GetFormat(), other.GetFormat());
        }
        if (GetFormat() == null)
        {
            return other.GetFormat() == null;
        }
        return false;
    }

    /// <summary>
    /// Text, left position, bounds and size are not part of this comparison, so runs with different
    /// text but the same styling count as equivalent.
    /// </summary>
    internal bool IsEquivalentTo(TextSegment4 other)
    {
        return GetOwner() == other.GetOwner() && LabelArranger.AreFormatsEqual(GetFont(), other.GetFont()) && GetFontSize().Equals(other.GetFontSize()) && GetFontFamily() == other.GetFontFamily() && GetFontStyles() == other.GetFontStyles() && foreground == other.foreground && shadow == other.GetShadow() && GetExpanded() == other.GetExpanded() && scale.Equals(other.scale);
    }

    internal static IComparer<object> CreateComparer()
    {
        return new PositionComparer();
    }

    internal float GetIndent()
    {
        return indent;
    }

    internal void SetIndent(float indent)
    {
        this.indent = indent;
    }

    public float GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(float opacity)
    {
        this.opacity = opacity;
    }

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string text)
    {
        this.text = text;
    }

    internal float GetLeft()
    {
        return left;
    }

    internal TextPosition GetOwner()
    {
        return owner;
    }

    internal float GetOffset()
    {
        return offset;
    }

    internal void SetOffset(float offset)
    {
        this.offset = offset;
    }

    internal float GetFontSize()
    {
        return fontSize;
    }

    internal void SetFontSize(float fontSize)
    {
        this.fontSize = fontSize;
    }

    internal string GetFontFamily()
    {
        return fontFamily;
    }

    internal TextFont GetFont()
    {
        return font;
    }

    internal ElementFlags2 GetFontStyles()
    {
        return fontStyles;
    }

    internal RectangleF GetBounds()
    {
        return bounds;
    }

    internal ColorValue9 GetForeground()
    {
        return foreground;
    }

    internal ColorValue9 GetShadow()
    {
        return shadow;
    }

    public SizeF GetSize()
    {
        return size;
    }

    public void SetSize(SizeF size)
    {
        this.size = size;
    }

    /// <summary>
    /// Converts the gap between Xposition and this run's left edge into a count of space widths.
    /// For example, with spaceWidth 5, left 40 and Xposition 26, the gap is 14 and the ratio is
    /// 2.8. Because that ratio is above 2, a non-default plotterConsts records a tab stop and
    /// returns an empty string. Otherwise the call emits three spaces when pageWidth is -1.
    /// </summary>
    internal string BuildLeadingSpaces(float Xposition, float pageWidth, ref float carry, List<float[]> tabStops, float Xstart, AlignMode2 plotterConsts)
    {
        StringBuilder stringBuilder = new StringBuilder();
        int whole;
        double ratio;
        int count;
        float gap = GetLeft() - Xposition;
        float spaceWidth = MeasureSpaceWidth();
        // Earlier rounding error in carry is folded in only when both the gap alone and the gap
        // plus carry exceed 0.6 of a space; carry is then cleared.
        if (gap / spaceWidth > 0.6f)
        {
            if ((carry + gap) / spaceWidth > 0.6f)
            {
                gap += carry;
                carry = 0f;
            }
        }
        ratio = (double)(gap / spaceWidth);
        if (ratio > 2.0 && plotterConsts != default)
        {
            // The tab-stop entry holds the absolute left edge, the left edge relative to Xstart,
            // and the gap measured in spaces.
            tabStops.Add(new float[]
            {
                GetLeft(),
                GetLeft() - Xstart,
                (float)ratio
            });
            carry = 0f;
            return "";
        }
        count = 0;
        // 0.6000000238418579 is 0.6f widened to double, so this test matches the float check
        // above. Gaps of 0.6 of a space or less produce no spaces.
        if (ratio > 0.6000000238418579)
        {
            whole = (int)Math.Floor(ratio);
            if (pageWidth.Equals(-1f))
            {
                count = ((ratio - (double)whole > 0.6000000238418579) ? (whole + 1) : whole);
            }
            else
            {
                int rounded;
                // The count is rounded up only when the fractional part exceeds 0.6 and one more
                // space still keeps the run's right edge (left plus size width) inside pageWidth.
                // Otherwise the count is truncated.
                if (ratio - (double)whole > 0.6000000238418579 && (double)(spaceWidth * (float)(whole + 1) + GetLeft() + GetSize().Width) < (double)pageWidth)
                {
                    rounded = whole + 1;
                }
                else
                {
                    rounded = whole;
                }
                count = rounded;
            }
            for (int i = 0; i < count; i++)
            {
                stringBuilder.Append(' ');
            }
        }
        if (gap > 0f)
        {
            // This adds gap minus the emitted width to carry. In the example above, 14 - 3*5
            // lowers carry by 1, which shortens the next run's gap.
            carry -= (float)count * spaceWidth - gap;
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Uses the measured width of "." as the width of one space. When the segment has no font, one
    /// is created from its family and size, with the Bold and Italic flags mapped to FontStyle.
    /// </summary>
    internal float MeasureSpaceWidth()
    {
        FontStyle fontStyle = FontStyle.Regular;
        if ((GetFontStyles() & ElementFlags2.Bold) == ElementFlags2.Bold)
        {
            fontStyle |= FontStyle.Bold;
        }
        if ((GetFontStyles() & ElementFlags2.Italic) == ElementFlags2.Italic)
        {
            fontStyle |= FontStyle.Italic;
        }
        return ((font != null) ? font : FontConfiguration.GetInstance().CreateFormat(GetFontFamily(), GetFontSize(), fontStyle)).GetTextSize(".").Width;
    }

    internal ElementKey GetFormat()
    {
        return format;
    }

    internal void SetFormat(ElementKey format)
    {
        this.format = format;
    }

    internal MultiLineLabel GetMargins()
    {
        return margins;
    }

    internal void SetMargins(MultiLineLabel margins)
    {
        this.margins = margins;
    }

    public float GetBaseline()
    {
        return baseline;
    }

    public void SetBaseline(float baseline)
    {
        this.baseline = baseline;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float height)
    {
        this.height = height;
    }

    internal bool GetAllowsBreak()
    {
        return allowsBreak;
    }

    internal void SetAllowsBreak(bool allowsBreak)
    {
        this.allowsBreak = allowsBreak;
    }

    internal IList<RegionLayout.LayoutGroup> GetLeadingItems()
    {
        return leadingItems;
    }

    internal IList<RegionLayout.LayoutGroup> GetTrailingItems()
    {
        return trailingItems;
    }

    /// <summary>
    /// Orders items by horizontal position. Each item must be a TextSegment4, which uses its left
    /// edge, or a ShapeSequence, which uses its bounds X; anything else throws ArgumentException.
    /// Positions that LayoutMath.NearlyEqual treats as equal compare as 0.
    /// </summary>
    private sealed class PositionComparer : IComparer<object>
    {
        public int Compare(object x, object y)
        {
            TextSegment4 first = x as TextSegment4;
            TextSegment4 second = y as TextSegment4;
            float firstLeft = 0f;
            float secondLeft = 0f;
            if (first == null || second == null)
            {
                if (first == null)
                {
                    ShapeSequence firstSequence = x as ShapeSequence;
                    if (!(x is ShapeSequence))
                    {
                        throw new ArgumentException(".");
                    }
                    firstLeft = firstSequence.GetBounds2().X;
                }
                else
                {
                    firstLeft = first.GetLeft();
                }
                if (second == null)
                {
                    ShapeSequence secondSequence = y as ShapeSequence;
                    if (!(y is ShapeSequence))
                    {
                        throw new ArgumentException(".");
                    }
                    secondLeft = secondSequence.GetBounds2().X;
                }
                else
                {
                    secondLeft = second.GetLeft();
                }
            }
            else
            {
                firstLeft = first.GetLeft();
                secondLeft = second.GetLeft();
            }
            if (LayoutMath.NearlyEqual(firstLeft, secondLeft))
            {
                return 0;
            }
            if (firstLeft < secondLeft)
            {
                return -1;
            }
            return 1;
        }
    }
}

internal sealed class CodedRecord : Pair6
{
    private CodeValue code;
    private string label;

    public CodedRecord(int ProfileType, string recordName)
    : base(7, 1)
    {
        code = (CodeValue)ProfileType;
        label = recordName;
    }

    public CodeValue GetCode()
    {
        return code;
    }

    public string GetLabel()
    {
        return label;
    }
}

internal sealed class ImageResource2 : ModelBase
{
    public Bitmap bitmap;

    public Bitmap image;

    public ImageResource2(string path, ReportElement element)
    {
        source = path;
        target = element;
        isActive = false;
    }

    public override void Load()
    {
        // This exact source value is replaced by an attribute looked up from the target's context
        // before anything else happens.
        if (source.Equals("//:0"))
        {
            source = MarkupLoader.GetAttributeValue(target.context, "/");
        }
        // This placeholder is the result unless a matching file is found below.
        bitmap = new Bitmap(1, 1);
        bitmap.SetPixel(0, 0, Color.White);
        // Files are loaded only when the source contains this marker. The marker variants are
        // removed and a trailing '?' is dropped before the disk lookups.
        if (source.IndexOf("wmode_opaque.gif") != -1)
        {
            source = source.Replace("wmode_opaque.gif", string.Empty).Replace("wmode_opaque.png?cacheBusting=6.9.1.0", string.Empty).Replace("wmode_opaque.png", string.Empty);
            if (source.EndsWith("?"))
            {
                source = source.Substring(0, source.Length - 1);
            }
            string text = source;
            if (File.Exists(text))
            {
                bitmap.Dispose();
                bitmap = (Bitmap)Image.FromFile(text);
            }
            // The path is also tried relative to the context's TitleText. When both files exist
            // this one wins, and the bitmap loaded before it is disposed first.
            if (File.Exists(target.Context.TitleText + "/" + text))
            {
                bitmap.Dispose();
                bitmap = (Bitmap)Image.FromFile(target.Context.TitleText + "/" + text);
            }
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// Applies the same marker stripping and the same two file lookups as Load, but needs no marker
    /// to be present and opens no file.
    /// </summary>
    public static bool ResourceExists(string path, string cd)
    {
        path = path.Replace("wmode_opaque.gif", string.Empty).Replace("wmode_opaque.png?cacheBusting=6.9.1.0", string.Empty).Replace("wmode_opaque.png", string.Empty);
        if (path.EndsWith("?"))
        {
            path = path.Substring(0, path.Length - 1);
        }
        if (File.Exists(path))
        {
            return true;
        }
        if (File.Exists(cd + "/" + path))
        {
            return true;
        }
        return false;
    }
}

internal abstract class NamedElement3 : Descriptor3
{
    [SpecialName]
    public override string GetDefaultFontFamily()
    {
        // Every subclass gets "Sans-serif" as the default font family unless it overrides this.
        return "Sans-serif";
    }
}
