/*
 * Positions each child of a layout element by its anchor and grows the element's content size to
 * enclose the children. Prepare and ArrangeItem both turn a child's anchored position and size
 * into a top-left corner, store that corner offset by the Margins, and widen ContentWidth and
 * ContentHeight up to the available limits. PlaceItems arranges every visible child once, guarded
 * by allArranged, and also feeds a pending remainder element into the inline children, splitting
 * it to each child's height. Nested LayoutElement2 children are prepared before they are measured,
 * so their sizes are final when used.
 */
using System;
using System.Drawing;

/// <summary>
/// Places its child elements at their anchored positions.
/// </summary>
internal sealed class TextNode8 : LayoutElement2
{
    /// <summary>
    /// A value indicating if all items rearranged or not
    /// </summary>
    private bool allArranged;

    #region Overridden Members

    /// <summary>
    /// Adds the margins to the content size.
    /// </summary>
    protected override void AccumulateMargins()
    {
        // Add the margins and update the width and height accordingly.
        if (Margins != null)
        {
            // Margins.dlax() and dlay() go into the width and dlaz() and dlaw() into the height;
            // when Margins is null the content size stays as measured.
            ContentWidth += Margins.dlax() + Margins.dlay();
            ContentHeight += Margins.dlaz() + Margins.dlaw();
        }
    }

    #endregion

    /// <summary>
    /// Walks the children in order and skips hidden ones; every visible child is arranged, but only
    /// InlineElement children receive part of remainder. remainder is passed by reference: on
    /// return it holds whatever is left after filling the inline children, or null once it has been
    /// fully handed out; with a null remainder the loop only arranges.
    /// </summary>
    internal void PlaceItems(ref LayoutElement2 remainder, DescriptorProvider provider)
    {
        LayoutElement3 item = default;
        SizeF size = default;
        LayoutElement3[] parts;
        LayoutElement2 first;
        foreach (LayoutElement3 child in Children)
        {
            item = child;
            if (item.IsHidden())
            {
                continue;
            }

            ArrangeItem(item);
            if (!(item is InlineElement))
            {
                continue;
            }

            if (remainder != null)
            {
                size = remainder.GetSize();
                float remainderHeight = size.Height;
                size = item.GetSize();
                // Split only when the remainder is taller than this inline child or reports
                // overflow; otherwise the whole remainder goes to the child and nothing is left
                // for later children.
                if (remainderHeight > size.Height || remainder.IsOverflowing())
                {
                    size = item.GetSize();
                    // Split at the child's height; parts[0] is taken as the piece that fits and
                    // parts[1] as the rest, so a non-null result must have two entries. A null
                    // result means no split was made, and the child then receives the whole
                    // remainder.
                    parts = remainder.Split(size.Height, provider);
                    if (parts != null)
                    {
                        first = parts[0] as LayoutElement2;
                        size = first.GetSize();
                        // When the fitted piece has zero height, the rest is split once more at
                        // the same height. If the new piece has both a non-zero content height and
                        // a non-zero size height, the child gets nothing and remainder keeps its
                        // current value for the next inline child; otherwise the child receives
                        // the new piece and remainder becomes null.
                        if (size.Height == 0f)
                        {
                            size = item.GetSize();
                            parts = parts[1].Split(size.Height, provider) ?? new[] { parts[1] };
                            first = parts[0] as LayoutElement2;
                            if (first.ContentHeight != 0f)
                            {
                                size = first.GetSize();
                                if (size.Height != 0f)
                                {
                                    continue;
                                }
                            }

                            ((InlineElement) item).axcf(parts[0] as LayoutElement2);
                            remainder = null;
                            continue;
                        }

                        ((InlineElement) item).axcf(parts[0] as LayoutElement2);
                        // The child receives the fitted piece and the rest is carried on as the
                        // remainder for the next inline child.
                        remainder = parts[1] as LayoutElement2;
                        continue;
                    }

                    ((InlineElement) item).axcf(remainder);
                    remainder = null;
                    continue;
                }

                ((InlineElement) item).axcf(remainder);
                remainder = null;
            }
        }

        // Set only after the loop, so every child is arranged during this first call; later calls
        // skip ArrangeItem's work and only hand out remainder.
        if (!allArranged)
        {
            allArranged = true;
        }
    }

    /// <summary>
    /// Unlike ArrangeItem, this ignores allArranged and recomputes every visible child on each
    /// call. For each child it derives the anchor shift, the distance from the top-left corner to
    /// the anchor point, lets an IRectangleFitter owner adjust that shift, and subtracts it from
    /// the position.
    /// </summary>
    internal override void Prepare()
    {
        LayoutElement3 item = default;
        SizeF size = default;
        float x = default, y = default;
        ValueParser.AnchorPosition anchor = default;
        IRectangleFitter fitter;
        PointF position;
        foreach (LayoutElement3 child in Children)
        {
            if (child.IsHidden())
            {
                continue;
            }

            item = child;
            if (item is LayoutElement2)
            {
                ((LayoutElement2) item).Prepare();
            }

            x = 0f;
            y = 0f;
            anchor = item.GetStyle();
            // Example: a 40×20 child with MiddleCenter gets shift (20, 10), and TopLeft keeps (0,
            // 0); an anchor outside the nine listed values throws ArgumentException.
            switch (anchor)
            {
                case ValueParser.AnchorPosition.BottomCenter:
                {
                    size = item.GetSize();
                    x = size.Width / 2f;
                    size = item.GetSize();
                    y = size.Height;
                    break;
                }

                case ValueParser.AnchorPosition.BottomLeft:
                {
                    size = item.GetSize();
                    y = size.Height;
                    break;
                }

                case ValueParser.AnchorPosition.BottomRight:
                {
                    size = item.GetSize();
                    x = size.Width;
                    size = item.GetSize();
                    y = size.Height;
                    break;
                }

                case ValueParser.AnchorPosition.MiddleCenter:
                {
                    size = item.GetSize();
                    x = size.Width / 2f;
                    size = item.GetSize();
                    y = size.Height / 2f;
                    break;
                }

                case ValueParser.AnchorPosition.MiddleLeft:
                {
                    size = item.GetSize();
                    y = size.Height / 2f;
                    break;
                }

                case ValueParser.AnchorPosition.MiddleRight:
                {
                    size = item.GetSize();
                    x = size.Width;
                    size = item.GetSize();
                    y = size.Height / 2f;
                    break;
                }

                case ValueParser.AnchorPosition.TopCenter:
                {
                    size = item.GetSize();
                    x = size.Width / 2f;
                    break;
                }

                case ValueParser.AnchorPosition.TopLeft:
                {
                    break;
                }

                case ValueParser.AnchorPosition.TopRight:
                {
                    size = item.GetSize();
                    x = size.Width;
                    break;
                }

                default:
                {
                    throw new ArgumentException();
                }
            }

            PointF offset = default(PointF);
            SizeF shift = new SizeF(x, y);
            // The owner may adjust offset and shift by reference; offset starts at (0, 0) and is
            // not read again in this method.
            fitter = item.GetOwner() as IRectangleFitter;
            if (fitter != null)
            {
                fitter.__nfd21f636cfd610ae9c0e621c(ref offset, ref shift);
            }

            position = item.GetPosition();
            // Continuing the example, a MiddleCenter child at (100, 50) gets top-left (80, 40) and
            // is stored at that point moved right by Margins.dlax() and down by Margins.dlaz().
            x = position.X - shift.Width;
            position = item.GetPosition();
            y = position.Y - shift.Height;
            item.SetPosition(new PointF(Margins.dlax() + x, Margins.dlaz() + y));
            // Negative coordinates are clamped only for measuring; the stored position keeps the
            // negative value, so a child reaching past the left or top edge is still placed there
            // but does not enlarge the content.
            if (x < 0f)
            {
                x = 0f;
            }

            if (y < 0f)
            {
                y = 0f;
            }

            size = item.GetSize();
            // The content only grows: ContentWidth becomes at least x + width (120 in the
            // example), limited by GetAvailableHeight(), and ContentHeight at least y + height
            // (60), limited by GetAvailableWidth().
            if (ContentWidth < x + size.Width)
            {
                size = item.GetSize();
                ContentWidth = Math.Min(GetAvailableHeight(), x + size.Width);
            }

            size = item.GetSize();
            if (ContentHeight < y + size.Height)
            {
                size = item.GetSize();
                ContentHeight = Math.Min(GetAvailableWidth(), y + size.Height);
            }
        }

        // Margins are added once, after all children are measured; then a positive value from the
        // owner's __nb3dd6d3fd1b547f53f9b7c5d() replaces ContentHeight and one from
        // __nf74dd1a75cb4993f5595dce8() replaces ContentWidth, discarding the measured size and
        // the margins.
        AccumulateMargins();
        if (GetOwner().__nb3dd6d3fd1b547f53f9b7c5d() > 0f)
        {
            ContentHeight = GetOwner().__nb3dd6d3fd1b547f53f9b7c5d();
        }

        if (GetOwner().__nf74dd1a75cb4993f5595dce8() > 0f)
        {
            ContentWidth = GetOwner().__nf74dd1a75cb4993f5595dce8();
        }
    }

    /// <summary>
    /// rearrange single item 
    /// </summary>
    private void ArrangeItem(LayoutElement3 item)
    {
        // Once a full PlaceItems pass has set the flag, later calls leave each child's position
        // and the content size untouched.
        if (allArranged)
        {
            return;
        }

        // Rearrange using recursion
        if (item is LayoutElement2)
        {
            ((LayoutElement2) item).Prepare();
        }

        // GetOffset yields the top-left corner directly, the same result Prepare reaches by
        // subtracting the shift when no IRectangleFitter adjusts it.
        GetOffset(item, out float x, out float y);
        item.SetPosition(new PointF(Margins.dlax() + x, Margins.dlaz() + y));
        ExpandWidth(item, x);
        ExpandHeight(item, y);
    }

    /// <summary>
    /// Each anchor names the point of the child that its position marks, and the corner is found by
    /// subtracting the full or half size. Example: BottomRight at (100, 50) with size 40×20 gives
    /// (60, 30). Unknown anchors throw ArgumentException.
    /// </summary>
    private void GetOffset(LayoutElement3 item, out float x, out float y)
    {
        x = 0f;
        y = 0f;
        ValueParser.AnchorPosition anchor = item.GetStyle();
        switch (anchor)
        {
            case ValueParser.AnchorPosition.BottomCenter:
            {
                x = item.GetPosition().X - item.GetSize().Width / 2f;
                y = item.GetPosition().Y - item.GetSize().Height;
                break;
            }

            case ValueParser.AnchorPosition.BottomLeft:
            {
                x = item.GetPosition().X;
                y = item.GetPosition().Y - item.GetSize().Height;
                break;
            }

            case ValueParser.AnchorPosition.BottomRight:
            {
                x = item.GetPosition().X - item.GetSize().Width;
                y = item.GetPosition().Y - item.GetSize().Height;
                break;
            }

            case ValueParser.AnchorPosition.MiddleCenter:
            {
                x = item.GetPosition().X - item.GetSize().Width / 2f;
                y = item.GetPosition().Y - item.GetSize().Height / 2f;
                break;
            }

            case ValueParser.AnchorPosition.MiddleLeft:
            {
                x = item.GetPosition().X;
                y = item.GetPosition().Y - item.GetSize().Height / 2f;
                break;
            }

            case ValueParser.AnchorPosition.MiddleRight:
            {
                x = item.GetPosition().X - item.GetSize().Width;
                y = item.GetPosition().Y - item.GetSize().Height / 2f;
                break;
            }

            case ValueParser.AnchorPosition.TopCenter:
            {
                x = item.GetPosition().X - item.GetSize().Width / 2f;
                y = item.GetPosition().Y;
                break;
            }

            case ValueParser.AnchorPosition.TopLeft:
            {
                x = item.GetPosition().X;
                y = item.GetPosition().Y;
                break;
            }

            case ValueParser.AnchorPosition.TopRight:
            {
                x = item.GetPosition().X - item.GetSize().Width;
                y = item.GetPosition().Y;
                break;
            }
            default:
            {
                throw new ArgumentException();
            }
        }
    }

    /// <summary>
    /// Follows the same rule as Prepare: an x below zero counts as zero, and the width grows only
    /// up to GetAvailableHeight().
    /// </summary>
    private void ExpandWidth(LayoutElement3 item, float x)
    {
        // Increase the width if necessary
        if (x < 0f)
        {
            x = 0f;
        }

        if (ContentWidth < x + item.GetSize().Width)
        {
            ContentWidth = Math.Min(GetAvailableHeight(), x + item.GetSize().Width);
        }
    }

    /// <summary>
    /// The height counterpart, with y below zero counted as zero and growth capped by
    /// GetAvailableWidth().
    /// </summary>
    private void ExpandHeight(LayoutElement3 item, float y)
    {
        // Increase the height if necessary
        if (y < 0f)
        {
            y = 0f;
        }

        if (ContentHeight < y + item.GetSize().Height)
        {
            ContentHeight = Math.Min(GetAvailableWidth(), y + item.GetSize().Height);
        }
    }
}
