/*
 * Builds nested figure structures from parse results through the shared provider: an element list
 * is wrapped in a styled path, which is wrapped in a figure. The placed variants position the
 * figure at the area's margin with the area's size and attach a translation matrix built from
 * padding and page offset. UnwrapFirst goes the other way and pulls the first inner shape back out
 * of such a figure. Null input gives null; MakeGroup also returns null for an empty array.
 */
using System;
using System.Drawing;

internal sealed class ShapeOps
{
    public static ParseResult CombineWithOperator(RgbaColor color, ParseResult[] items)
    {
        if (items == null)
        {
            return null;
        }

        EnabledFlag2 list = SharedState.GetInstance().GetProvider().CreateElementList(items);
        // A null color falls back to black for the fill.
        RgbaColor fill = color == null ? RgbaColor.Black : color;
        ItemListener styled = SharedState.GetInstance().GetProvider().CreateStyledPath(fill, new ParseResult[] { list });
        LayoutBox box = SharedState.GetInstance().GetProvider().CreateFigure(new ParseResult[] { styled });
        return box;
    }

    public static ParseResult CombineWithOperator(AttributeNamespace area, RgbaColor color, bool outline, ParseResult[] items)
    {
        if (items == null)
        {
            return null;
        }

        EnabledFlag2 list = SharedState.GetInstance().GetProvider().CreateElementList(items);
        RgbaColor fill = color == null ? RgbaColor.Black : color;
        ItemListener styled = SharedState.GetInstance().GetProvider().CreateStyledPath(fill, new ParseResult[] { list });

        // The outline reuses the fill color.
        if (outline)
        {
            styled.SetOutline(new Shape2(fill));
        }

        FloatPoint2 origin = new FloatPoint2(area.Margin.X, area.Margin.Y);
        LayoutBox box = SharedState.GetInstance().GetProvider().CreateFigureAt(origin, new SizeF(area.Size), new ParseResult[] { styled });
        // Identity scale with translation x = -padding.X + pageOffset.X and y = padding.Y -
        // pageOffset.Y, where a null padding counts as zero; padding (5,8) with page offset
        // (10,20) gives (5,-12).
        box.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, -(area.Padding == null ? 0f : area.Padding.X) + area.PageOffset.X, (area.Padding == null ? 0f : area.Padding.Y) - area.PageOffset.Y));
        return box;
    }

    /// <summary>
    /// Returns the figure's first child when it is a LayoutBlock. When the first child is a styled
    /// path over an element list, returns the list's first element, which must be a PolylineShape
    /// or VisitableNode4 or an ArgumentException is thrown. Any other shape gives null.
    /// </summary>
    public static ParseResult UnwrapFirst(ParseResult item)
    {
        if (!(item is LayoutBox))
        {
            return null;
        }

        LayoutBox box = (LayoutBox)item;

        if (box[0] is LayoutBlock)
        {
            return box[0];
        }

        if (box[0] is ItemListener)
        {
            ItemListener styled = (ItemListener)box[0];

            if (styled[0] is EnabledFlag2)
            {
                EnabledFlag2 list = (EnabledFlag2)styled[0];

                if (!(list[0] is PolylineShape) && !(list[0] is VisitableNode4))
                {
                    throw new ArgumentException(StringDecoder2.GetString(1579455996) + (item == null ? null : item.ToString()));
                }

                return list[0];
            }
        }

        return null;
    }

    public static ParseResult WrapSingle(ParseResult item)
    {
        if (item == null)
        {
            return null;
        }

        return SharedState.GetInstance().GetProvider().CreateFigure(new ParseResult[] { item });
    }

    /// <summary>
    /// Unlike CombineWithOperator, this rejects an empty array as well as null.
    /// </summary>
    public static ParseResult MakeGroup(AttributeNamespace area, ParseResult[] items)
    {
        if (items == null || items.Length == 0)
        {
            return null;
        }

        FloatPoint2 origin = new FloatPoint2(area.Margin.X, area.Margin.Y);
        LayoutBox box = SharedState.GetInstance().GetProvider().CreateFigureAt(origin, new SizeF(area.Size), items);
        box.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, -(area.Padding == null ? 0f : area.Padding.X) + area.PageOffset.X, (area.Padding == null ? 0f : area.Padding.Y) - area.PageOffset.Y));
        return box;
    }

    public static ParseResult MakeGroup(ParseResult[] items)
    {
        if (items == null || items.Length == 0)
        {
            return null;
        }

        return SharedState.GetInstance().GetProvider().CreateFigure(items);
    }
}
