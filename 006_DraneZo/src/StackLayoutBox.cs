/*
 * Lays out child boxes that are placed by an anchor point rather than a top-left corner. Each
 * anchor is turned into a top-left origin, shifted by the container's spacing, and the container's
 * accumulated width and height grow to cover the child, capped by the remaining space.
 * ArrangeChildren runs the first placement pass and hands a page container down to context-holding
 * children, splitting it at each child's height. ApplyLayout repeats the conversion with
 * renderable adjustment, then applies margins and fixed sizes.
 */
using System;
using System.Drawing;

#region StackLayoutBox

internal sealed class StackLayoutBox : LayoutContainer2
{
    /// <summary>
    /// Set at the end of ArrangeChildren; while true, PlaceChild returns at once, so first-pass
    /// placement happens only once.
    /// </summary>
    private bool arranged;

    /// <summary>
    /// With no spacing the accumulated size is left unchanged.
    /// </summary>
    protected override void AccumulateMargins()
    {
        if (spacing != null)
        {
            accumulatedWidth += spacing.GetLeft() + spacing.GetRight();
            accumulatedHeight += spacing.GetTop() + spacing.GetBottom();
        }
    }

    /// <summary>
    /// The container is passed by ref: on return it holds the piece not yet given to a
    /// context-holding child, or null once a child took the rest.
    /// </summary>
    internal void ArrangeChildren(ref LayoutContainer2 container, ActionDescriptor action)
    {
        foreach (LayoutBox9 child in children)
        {
            if (child.IsHidden())
            {
                continue;
            }
            PlaceChild(child);
            if (!(child is ContextHolder) || container == null)
            {
                continue;
            }
            float childHeight = child.GetEffectiveSize().Height;
            // Splits only when the container is taller than the child or has an aligned page area;
            // otherwise the child takes the whole container below.
            if (container.GetEffectiveSize().Height > childHeight || container.HasAlignedPageArea())
            {
                LayoutBox9[] parts = container.Split(childHeight, action);
                if (parts != null)
                {
                    LayoutContainer2 head = parts[0] as LayoutContainer2;
                    // A zero-height head means the first cut gave nothing usable, so the tail is
                    // cut again at the child's height and its head examined instead.
                    if (head.GetEffectiveSize().Height == 0f)
                    {
                        parts = parts[1].Split(child.GetEffectiveSize().Height, action);
                        head = parts[0] as LayoutContainer2;
                        // If that second head has both accumulated and effective height, the child
                        // stays unlinked and container keeps its earlier value for the next child.
                        if (head.accumulatedHeight != 0f && head.GetEffectiveSize().Height != 0f)
                        {
                            continue;
                        }
                        ((ContextHolder)child).SetParentLink(parts[0] as LayoutContainer2);
                        container = null;
                        continue;
                    }
                    ((ContextHolder)child).SetParentLink(head);
                    // The child gets the top piece and the leftover piece is offered to the
                    // following children.
                    container = parts[1] as LayoutContainer2;
                    continue;
                }
            }
            ((ContextHolder)child).SetParentLink(container);
            container = null;
        }
        arranged = true;
    }

    internal override void ApplyLayout()
    {
        foreach (LayoutBox9 child in children)
        {
            if (child.IsHidden())
            {
                continue;
            }
            if (child is LayoutContainer2)
            {
                ((LayoutContainer2)child).ApplyLayout();
            }
            float x = 0f;
            float y = 0f;
            SizeF childSize = child.GetEffectiveSize();
            // Offsets from the top-left corner to the anchor; BottomCenter on a 40 by 20 child
            // gives (20, 20). An unlisted anchor throws ArgumentException.
            switch (child.GetBoundingBox())
            {
                case AnchorPosition.BottomCenter:
                    x = childSize.Width / 2f;
                    y = childSize.Height;
                    break;
                case AnchorPosition.BottomLeft:
                    y = childSize.Height;
                    break;
                case AnchorPosition.BottomRight:
                    x = childSize.Width;
                    y = childSize.Height;
                    break;
                case AnchorPosition.MiddleCenter:
                    x = childSize.Width / 2f;
                    y = childSize.Height / 2f;
                    break;
                case AnchorPosition.MiddleLeft:
                    y = childSize.Height / 2f;
                    break;
                case AnchorPosition.MiddleRight:
                    x = childSize.Width;
                    y = childSize.Height / 2f;
                    break;
                case AnchorPosition.TopCenter:
                    x = childSize.Width / 2f;
                    break;
                case AnchorPosition.TopRight:
                    x = childSize.Width;
                    break;
                case AnchorPosition.TopLeft:
                    break;
                default:
                    throw new ArgumentException();
            }
            PointF anchorOffset = default(PointF);
            SizeF anchorSize = new SizeF(x, y);
            IRenderable5 renderable = child.GetElement() as IRenderable5;
            if (renderable != null)
            {
                // A renderable element may rewrite the offset before it is subtracted.
                renderable.AdjustAnchor(ref anchorOffset, ref anchorSize);
            }
            // Example: position (100, 50) minus offset (20, 20) gives (80, 30); with left and top
            // spacing of 5 the stored position becomes (85, 35).
            x = child.GetPosition().X - anchorSize.Width;
            y = child.GetPosition().Y - anchorSize.Height;
            child.SetPosition(new PointF((spacing != null ? spacing.GetLeft() : 0f) + x, (spacing != null ? spacing.GetTop() : 0f) + y));
            // Clamping happens after the position was stored, so it only keeps a child reaching
            // left of or above the origin from enlarging the extent.
            if (x < 0f)
            {
                x = 0f;
            }
            if (y < 0f)
            {
                y = 0f;
            }
            // Extent only grows, e.g. 80 + 40 = 120, but never beyond RemainingWidth().
            if (accumulatedWidth < x + child.GetEffectiveSize().Width)
            {
                accumulatedWidth = Math.Min(RemainingWidth(), x + child.GetEffectiveSize().Width);
            }
            if (accumulatedHeight < y + child.GetEffectiveSize().Height)
            {
                accumulatedHeight = Math.Min(RemainingHeight(), y + child.GetEffectiveSize().Height);
            }
        }
        // Margins are added after all children; a positive fixed height or width then replaces the
        // computed value, margins included.
        AccumulateMargins();
        if (GetElement().FixedHeight() > 0f)
        {
            accumulatedHeight = GetElement().FixedHeight();
        }
        if (GetElement().FixedWidth() > 0f)
        {
            accumulatedWidth = GetElement().FixedWidth();
        }
    }

    /// <summary>
    /// Converts the anchor through GetOrigin without renderable adjustment, stores the spaced
    /// position and grows the extent.
    /// </summary>
    private void PlaceChild(LayoutBox9 child)
    {
        if (arranged)
        {
            return;
        }
        if (child is LayoutContainer2)
        {
            ((LayoutContainer2)child).ApplyLayout();
        }
        float x, y;
        GetOrigin(child, out x, out y);
        child.SetPosition(new PointF((spacing != null ? spacing.GetLeft() : 0f) + x, (spacing != null ? spacing.GetTop() : 0f) + y));
        ExtendWidth(child, x);
        ExtendHeight(child, y);
    }

    /// <summary>
    /// MiddleRight on a 30 by 10 child at (100, 50) gives (70, 45); unknown anchors throw
    /// ArgumentException.
    /// </summary>
    private void GetOrigin(LayoutBox9 child, out float x, out float y)
    {
        x = 0f;
        y = 0f;
        PointF position = child.GetPosition();
        SizeF size = child.GetEffectiveSize();
        switch (child.GetBoundingBox())
        {
            case AnchorPosition.BottomCenter:
                x = position.X - size.Width / 2f;
                y = position.Y - size.Height;
                return;
            case AnchorPosition.BottomLeft:
                x = position.X;
                y = position.Y - size.Height;
                return;
            case AnchorPosition.BottomRight:
                x = position.X - size.Width;
                y = position.Y - size.Height;
                return;
            case AnchorPosition.MiddleCenter:
                x = position.X - size.Width / 2f;
                y = position.Y - size.Height / 2f;
                return;
            case AnchorPosition.MiddleLeft:
                x = position.X;
                y = position.Y - size.Height / 2f;
                return;
            case AnchorPosition.MiddleRight:
                x = position.X - size.Width;
                y = position.Y - size.Height / 2f;
                return;
            case AnchorPosition.TopCenter:
                x = position.X - size.Width / 2f;
                y = position.Y;
                return;
            case AnchorPosition.TopLeft:
                x = position.X;
                y = position.Y;
                return;
            case AnchorPosition.TopRight:
                x = position.X - size.Width;
                y = position.Y;
                return;
        }
        throw new ArgumentException();
    }

    /// <summary>
    /// A negative x counts as 0, and the width only increases, capped by RemainingWidth();
    /// ExtendHeight does the same vertically.
    /// </summary>
    private void ExtendWidth(LayoutBox9 child, float x)
    {
        if (x < 0f)
        {
            x = 0f;
        }
        if (accumulatedWidth < x + child.GetEffectiveSize().Width)
        {
            accumulatedWidth = Math.Min(RemainingWidth(), x + child.GetEffectiveSize().Width);
        }
    }

    private void ExtendHeight(LayoutBox9 child, float y)
    {
        if (y < 0f)
        {
            y = 0f;
        }
        if (accumulatedHeight < y + child.GetEffectiveSize().Height)
        {
            accumulatedHeight = Math.Min(RemainingHeight(), y + child.GetEffectiveSize().Height);
        }
    }
}
#endregion
