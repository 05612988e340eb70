/*
 * Turns parsed elements into graphics nodes by dispatching on the element's runtime type and
 * handing each piece to one shared NodeBuilder2. Container-like elements recurse through
 * ConvertChildren with nested set to true, so only the outermost call wraps its result. At the top
 * level, paths and polylines get a stroked, closed-path wrapper, and any result that is not
 * already a SizedItem is placed on a fixed 816 by 1056 page. Colors, points, sizes, fonts and pens
 * are converted by small helpers before being passed to the builder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Converts parsed elements to graphics nodes
/// </summary>
internal sealed class ElementConverter
{
    /// <summary>
    /// A single builder instance is created once and used by every conversion method.
    /// </summary>
    private static readonly NodeBuilder2 builder = NodeBuilder2.bxfa();

    /// <summary>
    /// Converts a collection of parsed elements to nodes
    /// </summary>
    /// <param name="elements">The parsed elements.</param>
    /// <returns>The nodes</returns>
    public static ICollection<Node5> Convert(ICollection<ParseResult> elements)
    {
        // A null collection gives null rather than an empty list.
        if (elements == null)
        {
            return null;
        }

        IList<Node5> nodes = new List<Node5>();

        foreach (ParseResult element in elements)
        {
            // Each element is converted as top-level, so every entry becomes its own page unless
            // it already is a SizedItem.
            nodes.Add(Convert(element, false));
        }

        return nodes;
    }

    /// <summary>
    /// Converts parsed elements to a single page
    /// </summary>
    /// <param name="elements">The parsed elements.</param>
    /// <returns>The page holding the nodes</returns>
    public static SizedItem Convert(ParseResult[] elements)
    {
        // All elements share one page of fixed 816 by 1056 size.
        SizedItem page = new SizedItem(816f, 1056f);

        foreach (ParseResult element in elements)
        {
            // ConvertElement is called directly, so children are not wrapped in extra pages, but
            // paths and polylines still get the stroke wrapper because nested is false.
            page.AddChild(ConvertElement(element, false));
        }

        return page;
    }

    /// <summary>
    /// Converts a parsed element to a node
    /// </summary>
    /// <param name="element">The parsed element.</param>
    /// <param name="nested">if set to <c>true</c> the node is not wrapped in a page.</param>
    /// <returns>The node</returns>
    public static Node5 Convert(ParseResult element, bool nested)
    {
        Node5 node = ConvertElement(element, nested);

        // An unrecognised element gives a null node, which is not a SizedItem, so at top level it
        // is still put on a page.
        if (!(node is SizedItem) && !nested)
        {
            SizedItem page = new SizedItem(816f, 1056f);
            page.AddChild(node);
            return page;
        }

        return node;
    }

    private static Node5 ConvertElement(ParseResult element, bool nested)
    {
        // Both shape kinds get the same wrapping; the color is taken from the built node
        // afterwards, which requires the builder to return PathShape3 or PointPath respectively,
        // or the casts throw.
        if (element is VisitableNode4 || element is PolylineShape)
        {
            Node5 node = null;
            ColorValue9 color = ColorValue9.Black;

            if (element is VisitableNode4)
            {
                node = ConvertPath((VisitableNode4)element);
                color = ((PathShape3)node).GetStyle();
            }

            if (element is PolylineShape)
            {
                node = ConvertPolyline((PolylineShape)element);
                color = ((PointPath)node).GetLineStyle();
            }

            // Top-level shapes are nested as StyledElement3, then GraphicsPath2 with a 0.4-wide
            // solid stroke, then ClosedPath, then the shape itself.
            if (!nested)
            {
                // A shape whose style is null falls back to black here.
                if (color == null)
                {
                    color = ColorValue9.Black;
                }

                GraphicsPath2 path = new GraphicsPath2();
                StrokeStyle5 stroke = new StrokeStyle5(new SolidFillBrush(color), 0.4f);
                path.SetFillPaint(stroke);
                ClosedPath closedPath = new ClosedPath();
                path.AddChild(closedPath);
                closedPath.AddChild(node);
                StyledElement3 styled = new StyledElement3();
                styled.AddChild(path);
                return styled;
            }

            return node;
        }

        if (element is TargetBinding)
        {
            return ConvertBinding((TargetBinding)element);
        }

        if (element is BoxLayout)
        {
            return ConvertBox((BoxLayout)element);
        }

        if (element is LayoutBlock)
        {
            return ConvertBlock((LayoutBlock)element);
        }

        // Only the first matching subtype is used, so the check order decides which converter
        // handles a type that derives from more than one of these.
        if (element is BaseOffset)
        {
            if (element is ContainerElement)
            {
                return ConvertContainer((ContainerElement)element);
            }

            if (element is Offset2)
            {
                return ConvertOffset((Offset2)element);
            }

            if (element is LayoutBox)
            {
                return ConvertLayoutBox((LayoutBox)element);
            }

            if (element is ItemListener)
            {
                return ConvertListener((ItemListener)element);
            }

            if (element is EnabledFlag2)
            {
                return ConvertFlag((EnabledFlag2)element);
            }

            if (element is NoOpStyleHandler)
            {
                return ConvertGroup((NoOpStyleHandler)element);
            }

            if (element is ListHandler)
            {
                return ConvertList((ListHandler)element);
            }
        }

        // Any other element type yields null; inside ConvertChildren that null is stored in the
        // children array.
        return null;
    }

    private static Node5 ConvertBinding(TargetBinding binding)
    {
        return builder.bxfd(ToPoint(binding.GetTarget()), binding.GetName());
    }

    private static Node5 ConvertPolyline(PolylineShape polyline)
    {
        PointF[] points = ToPoints(polyline.GetPoints());
        ColorValue9 color = ToColor(polyline.GetOwner());
        return builder.bxfi(points, color);
    }

    private static PointF[] ToPoints(IList<FloatPoint2> points)
    {
        PointF[] result = new PointF[points.Count];

        for (int i = 0; i < points.Count; i++)
        {
            result[i] = ToPoint(points[i]);
        }

        return result;
    }

    private static Node5 ConvertBlock(LayoutBlock block)
    {
        PointF location = ToPoint(block.GetSource());
        SizeF size = ToSize(block.GetExtent());
        byte[] data = block.GetPayload();
        return builder.bxfe(location, size, data);
    }

    private static Node5 ConvertBox(BoxLayout box)
    {
        TextFont font = ToFont(box.GetFrame());
        RgbaColor anchor = box.GetAnchor();
        // A missing anchor gives black; otherwise the color comes from ToColor.
        ColorValue9 color = anchor == null ? ColorValue9.Black : ToColor(anchor);
        PointF location = ToPoint(box.GetOffset());
        // The override is cleared on the input box itself, so the size comes from the remaining
        // active bounds and the box stays changed after conversion.
        box.SetOverrideBounds(null);
        SizeF size = ToSize(box.GetActiveBounds());
        return builder.bxfj(font, color, ColorValue9.Transparent, location, box.GetLabel(), size);
    }

    private static SizeF ToSize(BoundsRect bounds)
    {
        return builder.bxfg(bounds.GetWidth(), bounds.GetHeight());
    }

    private static TextFont ToFont(FontSpec font)
    {
        return builder.bxfh(font.avsk(), font.avsf(), font.avsb());
    }

    private static ColorValue9 ToColor(RgbaColor color)
    {
        ColorValue9 result = null;

        // A null input color gives a null result, which callers handle themselves, for example by
        // falling back to black.
        if (color != null)
        {
            result = builder.bxfb(color.GetGreen(), color.GetBlue(), color.GetAlpha());
        }

        return result;
    }

    private static Node5 ConvertFlag(EnabledFlag2 flag)
    {
        return builder.bxfo(flag.IsEnabled(), ConvertChildren(flag));
    }

    private static Node5 ConvertListener(ItemListener listener)
    {
        Node5[] children = ConvertChildren(listener);
        GraphicsPath2 path = (GraphicsPath2)builder.bxfn(children);
        // The fill paint is set from the converted pen, the stroke paint from the converted
        // source, and both may be null when their inputs are null.
        path.SetFillPaint(ToStroke(listener.fcuy()));
        path.SetStrokePaint(ToPaint(listener.fcuw()));
        path.SetFillRule(listener.fcva());
        return path;
    }

    private static StrokeStyle5 ToStroke(PenStyle2 pen)
    {
        if (pen == null)
        {
            return null;
        }

        ScaledSource paint = ToPaint(pen.GetStroke());
        StrokeStyle5 stroke = builder.bxfq(paint, pen.GetWidth());
        stroke.DashStyle(pen.GetDashKind());

        // A dash pattern is only applied for the Custom style; the other dash styles keep the
        // builder's default pattern.
        if (pen.GetDashKind() == System.Drawing.Drawing2D.DashStyle.Custom)
        {
            stroke.DashPattern(pen.GetDashArray());
        }

        stroke.DashOffset(pen.GetOffset());
        stroke.EndCap(pen.GetCapStyle());
        stroke.LineJoin(pen.GetJoinStyle());
        stroke.MiterLimit(pen.GetMiterLimit());
        return stroke;
    }

    private static ScaledSource ToPaint(ResourceHolderBase2 source)
    {
        if (source == null)
        {
            return null;
        }

        // Only solid sources are supported; any other resource kind throws ArgumentException with
        // that kind appended to the message.
        if (source.GetResource() == FillStyle2.Solid)
        {
            ColorValue9 color = ToColor(((Shape2)source).GetTarget());
            return builder.bxfr(color);
        }

        throw new ArgumentException(StringDecoder2.GetString(1579548957) + source.GetResource().ToString());
    }

    private static Node5 ConvertLayoutBox(LayoutBox box)
    {
        Node5[] children = ConvertChildren(box);
        StyledElement3 element = (StyledElement3)builder.bxfm(box, children);

        // When present, that element is converted like an ItemListener and attached to the styled
        // element; the cast needs the result to be a GraphicsPath2.
        if (box.__n9706d7f453362f6b42adca51() != null)
        {
            element.SetNode((GraphicsPath2)ConvertListener(box.__n9706d7f453362f6b42adca51()));
        }

        return element;
    }

    private static Node5 ConvertPath(VisitableNode4 path)
    {
        return builder.bxfc(path.GetParent(), ToColor(path.GetContext()));
    }

    private static Node5 ConvertOffset(Offset2 offset)
    {
        return builder.bxfk(offset.GetX(), offset.GetY(), ConvertChildren(offset));
    }

    private static Node5 ConvertContainer(BaseOffset container)
    {
        Node5[] children = ConvertChildren(container);
        return builder.bxfl(children);
    }

    private static Node5 ConvertGroup(BaseOffset group)
    {
        return builder.bxfl(ConvertChildren(group));
    }

    private static Node5 ConvertList(BaseOffset list)
    {
        // A list holding exactly one BoxLayout collapses to that box's node instead of a one-item
        // group.
        if (list.ChildCount() == 1 && list[0] is BoxLayout)
        {
            return ConvertBox((BoxLayout)list[0]);
        }

        return builder.bxfl(ConvertChildren(list));
    }

    private static PointF ToPoint(FloatPoint2 point)
    {
        return builder.bxff(point.X, point.Y);
    }

    private static Node5[] ConvertChildren(BaseOffset parent)
    {
        // The array is sized from ChildCount, so enumerating the parent must yield no more
        // children than that count, or the index overflows.
        Node5[] children = new Node5[parent.ChildCount()];
        int index = 0;

        foreach (ParseResult child in parent)
        {
            // Children are converted as nested, so none of them gets a page or stroke wrapper.
            children[index++] = Convert(child, true);
        }

        return children;
    }
}
