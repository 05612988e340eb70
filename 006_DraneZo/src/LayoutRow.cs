/*
 * Turns a group of elements that forms one line into a tree of layout nodes. BuildLayout prunes
 * empty groups, merges non-positioned children with neighbours that are not separated from them,
 * then walks the children in reading order along the line. During the walk it inserts marked
 * invisible gap nodes between elements that are apart, and attaches, wraps or regroups each child
 * under a root node. lastContainer is an instance field that BuildLayout never resets, so
 * consecutive horizontally overlapping elements can share one container.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Collection of elements grouped into one line.
/// </summary>
/// <param name="isHorizontal">Whether the elements of the line are laid out horizontally.</param>
internal sealed class LayoutRow(bool isHorizontal) : ElementGroup {
    private bool isHorizontal = isHorizontal;
    private PositionedElement3 lastContainer;
    private RegionLayout childList;

    internal PositionedElement3 BuildLayout() {
        this.PruneEmptyGroups();

        // The root takes the inverse of the line's orientation flag, while gap and wrapper nodes
        // take the line's own flag.
        LayoutNode11 root = CreateNode(this.GetBounds2(), !IsHorizontal());
        PositionedElement3 result = new PositionedElement3(root);
        // Merging runs before the ordered walk, so the walk sees groups that have already absorbed
        // their neighbours.
        this.AttachAdjacentElements();

        GridCursor cursor;
        RectangleF bounds;
        float gap;
        // RectangleF.Empty means no element has been seen yet, so no gap is measured before the
        // first one; an element whose bounds equal Empty also suppresses the gap after it.
        RectangleF previous = RectangleF.Empty;
        foreach (GridCursor item in (IsHorizontal() ? this.GetSelection(SortKey.LeftToRight, false) : this.GetSelection(SortKey.TopToBottom, false))) {
            cursor = item;
            if (previous != RectangleF.Empty) {
                bounds = cursor.GetCurrent().GetBounds2();
                // The gap runs from the previous element's far edge to this one's near edge. For
                // example, on a horizontal line, previous Right 40 and this Left 52 give 12, and a
                // node 12 wide spanning the line's full height is added. Touching or overlapping
                // elements give zero or less and add nothing.
                gap = IsHorizontal() ? bounds.Left - previous.Right : bounds.Top - previous.Bottom;
                if (gap > 0f) {
                    RectangleF gapBounds = IsHorizontal() ? new RectangleF(previous.Right, this.GetBounds2().Top, gap, this.GetBounds2().Height) : new RectangleF(this.GetBounds2().Left, previous.Bottom, this.GetBounds2().Width, gap);
                    LayoutNode11 gapNode = CreateNode(gapBounds, IsHorizontal());
                    gapNode.IsMarked(true);
                    gapNode.IsVisible(false);
                    PositionedElement3 gapElement = new PositionedElement3(gapNode);
                    root.AddChild(gapNode);
                    result.AddElement(gapElement);
                }
            }

            previous = cursor.GetCurrent().GetBounds2();
            if (cursor.GetCurrent() is PositionedElement3 element) {
                // A positioned element whose owner differs from the root in IsFixed is linked
                // directly; one that matches is nested in an invisible wrapper node first.
                if (root.IsFixed() != element.GetOwner().IsFixed()) {
                    result.AddElement(element);
                    root.AddChild(element.GetOwner());
                } else {
                    result.AddElement(WrapInContainer(element, root));
                }
            } else {
                // Any other element may be folded into the previous container instead of getting a
                // new one.
                AddOtherElement(cursor, result, root);
            }
        }

        result.SetNext(this.GetNext());
        return result;
    }

    /// <summary>
    /// Creates an invisible node with the element's bounds and the line's orientation, links it
    /// under parent, and nests both the element and its owner node inside it.
    /// </summary>
    private PositionedElement3 WrapInContainer(PositionedElement3 element, LayoutNode11 parent) {
        LayoutNode11 node = CreateNode(element.GetBounds2(), IsHorizontal());
        node.IsVisible(false);
        PositionedElement3 result = new PositionedElement3(node);
        parent.AddChild(node);
        result.AddElement(element);
        node.AddChild(element.GetOwner());
        return result;
    }

    /// <summary>
    /// Each child that is not a PositionedElement3 collects nearby items along the line. Those
    /// separated from it are dropped, and if the child is an ElementGroup it takes in the rest
    /// while each taken neighbour's cursor is cleared. A child that is not a group leaves its
    /// neighbours untouched.
    /// </summary>
    private void AttachAdjacentElements() {
        GridCursor cursor = null;
        foreach (GridCursor item in this) {
            cursor = item;
            if (cursor.GetCurrent() is PositionedElement3) {
                continue;
            }

            SortedItems neighbours = (IsHorizontal() ? this.ExtendNextInRow(cursor, 0.5F, 0F) : this.FindNearestLeft(cursor, 0F, 0.5F));
            neighbours.Remove(SelectSeparated(cursor, IsHorizontal(), neighbours));
            if (neighbours.IsEmpty()) {
                continue;
            }

            ElementGroup group = cursor.GetCurrent() as ElementGroup;
            if (group == null) {
                continue;
            }

            foreach (GridCursor neighbour in neighbours) {
                group.AddElement(neighbour.GetCurrent());
                neighbour.ClearCurrent();
            }
        }
    }

    /// <summary>
    /// Builds a new list of the candidates separated from the cursor's element, judged horizontally
    /// or vertically by the flag, and leaves candidates itself unchanged.
    /// </summary>
    private static SortedItems SelectSeparated(GridCursor cursor, bool horizontal, SortedItems candidates) {
        GridCursor candidate;
        SortedItems result;
        result = new SortedItems();
        foreach (GridCursor item in candidates) {
            candidate = item;
            bool flag = horizontal ? LayoutMath.IsHorizontallySeparated(candidate.GetCurrent(), cursor.GetCurrent()) : LayoutMath.IsVerticallySeparated(candidate.GetCurrent(), cursor.GetCurrent());
            if (flag) {
                result.Append(candidate);
            }
        }

        return result;
    }

    /// <summary>
    /// Spreads a rectangle across the whole line. A horizontal line gives it the line's top and
    /// height, a vertical one the line's left and width, and the other axis is kept. RectangleF is
    /// a struct, so the caller's value is not changed.
    /// </summary>
    private RectangleF StretchToBounds(RectangleF rectangleF) {
        if (IsHorizontal()) {
            rectangleF.Height = GetBounds2().Height;
            rectangleF.Location = new PointF(rectangleF.Location.X, GetBounds2().Location.Y);
        } else {
            rectangleF.Width = GetBounds2().Width;
            rectangleF.Location = new PointF(GetBounds2().Location.X, rectangleF.Location.Y);
        }

        return rectangleF;
    }

    /// <summary>
    /// Splits a text line with LineSimplifier and lays the pieces out in a fresh RegionLayout. The
    /// builder's output is appended to that layout and its shapes are simplified, then every
    /// resulting element is copied into target.
    /// </summary>
    private static void AppendSimplified(TextLineLayout3 line, ElementGroup target) {
        List<PathNode2> simplified = LineSimplifier.Simplify(line, false, false);
        RegionLayout layout = new RegionLayout();
        foreach (TextLineLayout3 item in simplified) {
            layout.AddElement(item);
        }

        LayoutBuilder3 builder = new LayoutBuilder3(layout);
        layout.AppendAll(builder.Build());
        GeometrySimplifier.SimplifyShapes(layout);
        foreach (GridCursor cursor in layout) {
            target.AddElement(cursor.GetCurrent());
        }
    }

    /// <summary>
    /// Measures overlap on the X axis only: b is first moved into a's vertical band, so vertical
    /// position has no effect. For example, a spanning X 0..10 and b spanning 8..20 give 2, and
    /// disjoint ranges give 0.
    /// </summary>
    private static float HorizontalOverlap(RectangleF a, RectangleF b) {
        return RectangleF.Intersect(a, new RectangleF(b.X, a.Y, b.Width, a.Height)).Width;
    }

    private void AddOtherElement(GridCursor cursor, PositionedElement3 result, LayoutNode11 root) {
        // An element overlapping the last container by more than 1 unit has its children added to
        // that container instead of getting a container of its own; an overlap of exactly 1 does
        // not merge.
        if (lastContainer != null && HorizontalOverlap(lastContainer.GetBounds2(), cursor.GetCurrent().GetBounds2()) > 1f) {
            foreach (GridCursor item in cursor.GetCurrent()) {
                lastContainer.AddElement(item.GetCurrent());
            }

            return;
        }

        RectangleF bounds = StretchToBounds(cursor.GetCurrent().GetBounds2());
        LayoutNode11 node = CreateNode(bounds, IsHorizontal());
        node.IsVisible(false);
        PositionedElement3 container = new PositionedElement3(node);
        root.AddChild(node);
        // Text lines are simplified into the container. A nested LayoutRow has its text lines
        // simplified and its other children added as they are, and any other element is added
        // whole.
        if (cursor.GetCurrent() is TextLineLayout3 line) {
            AppendSimplified(line, container);
        } else if (cursor.GetCurrent() is LayoutRow) {
            foreach (GridCursor item in cursor.GetCurrent()) {
                if (item.GetCurrent() is TextLineLayout3 innerLine) {
                    AppendSimplified(innerLine, container);
                } else {
                    container.AddElement(item.GetCurrent());
                }
            }
        } else {
            container.AddElement(cursor.GetCurrent());
        }

        result.AddElement(container);
        // Remembered so that later elements overlapping it horizontally can join it.
        lastContainer = container;
    }

    private static LayoutNode11 CreateNode(RectangleF bounds, bool horizontal) {
        LineSegment6[] edges = new QuadShape2(bounds).Edges();
        // The node receives the QuadShape2 edges in the order 3, 0, 1, 2.
        return new LayoutNode11(edges[3], edges[0], edges[1], edges[2], horizontal);
    }

    internal bool IsHorizontal() {
        return isHorizontal;
    }

    /// <inheritdoc />
    internal override void ApplyStyle(SizedItem style) {
        base.ApplyStyle(style);
        // After the base styling, the line's bounds are drawn in RenderHelper.DebugColor.
        RenderHelper.DrawBounds(style, this.GetBounds2(), RenderHelper.DebugColor);
    }

    /// <summary>
    /// Checks whether a horizontal line holds an element with an aspect ratio below 1.3.
    /// </summary>
    /// <returns>
    /// True if the line is horizontal and any element has an aspect ratio below 1.3.
    /// <para>False otherwise.</para>
    /// </returns>
    internal bool HasNarrowItem() {
        bool flag = false;
        if (IsHorizontal()) {
            foreach (GridCursor el in this) {
                // A ratio of exactly 1.3 is not narrow, and an empty horizontal line gives false.
                if (LayoutMath.AspectRatio(el.GetCurrent()) < 1.3f) {
                    flag = true;
                    break;
                }
            }
        }

        return flag;
    }

    /// <summary>
    /// Checks the aspect ratios of the elements of a horizontal line.
    /// </summary>
    /// <returns>
    /// True if the line is horizontal and no element has an aspect ratio above 1.3.
    /// <para>False otherwise.</para>
    /// </returns>
    internal bool AllWide() {
        bool result = true;
        if (IsHorizontal()) {
            foreach (GridCursor el in this) {
                // A ratio of exactly 1.3 still passes, and an empty horizontal line gives true.
                if (LayoutMath.AspectRatio(el.GetCurrent()) > 1.3f) {
                    result = false;
                    break;
                }
            }
        } else {
            result = false;
        }

        return result;
    }

    internal RegionLayout GetChildList() {
        return childList;
    }

    internal void SetChildList(RegionLayout list) {
        childList = list;
    }
}
