/*
 * Cuts a tree of FilterNode content into page-sized pieces and returns them as pages in a new
 * BoundsMeasurer. For each page, LayoutLines gets the layout and usable area from BuildRow and
 * measures each pending node with ComputeRowBounds. SplitNode then divides the node into a part
 * for this page and a remainder, and the remainders become the next page's pending list. A running
 * offset moves the page window down the content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

internal sealed class LineLayouter
{
    private PlotSurface surface;

    public LineLayouter(PlotSurface plotSurface)
    {
        surface = plotSurface;
    }

    /// <summary>
    /// With unbounded set, the page area is infinite, so the loop body runs once and one page holds
    /// all content.
    /// </summary>
    public BoundsMeasurer LayoutLines(IGraphicsContext graphics, BoundsMeasurer content, bool unbounded)
    {
        // Total height of earlier pages. It moves each page's window down (pos.Y) and shifts that
        // page's content up by the same amount.
        float offset = 0;
        int pageIndex = 1;
        List<ShapeElement5> pages = new List<ShapeElement5>();
        List<FilterNode> pending = new List<FilterNode>(content);
        do
        {
            // Numbering starts at 1 so the first page gets the first-page layout; page 2 then gets
            // the even layout and page 3 the odd one.
            var row = BuildRow(pageIndex++);
            var page = new ShapeElement5(row.Item1, content.GetContent());
            page.GetOffset().Translate(0, (float)(-Measurement.CreateHzmSeventh(offset).ConvertTo(TagKind.Option14)));
            pages.Add(page);
            var pos = row.Item2;
            // The window moves into content coordinates: with a usable height of 700, page 2
            // covers Y 700 to 1400.
            pos.Y += offset;
            if (unbounded)
            {
                // An infinite Bottom makes SplitNode place every node whole, so no remainder is
                // produced.
                pos.Width = float.PositiveInfinity;
                pos.Height = float.PositiveInfinity;
            }
            var remaining = new List<FilterNode>();
            foreach (var item in pending)
            {
                var bounds = ComputeRowBounds(graphics, item, pos.Height, null);
                var result = SplitNode(item, pos, bounds);
                if (result.Item1 != null)
                    page.Add(result.Item1);
                if (result.Item2 != null)
                    remaining.Add(result.Item2);
            }
            // Stops once every node is placed; otherwise the remainders carry over to the next
            // page.
            if (remaining.Count == 0)
                break;
            pending = remaining;
            offset += pos.Height;
        } while (!unbounded);
        var res = new BoundsMeasurer(graphics, content.GetContent());
        foreach (var item in pages)
            res.Add(item);
        return res;
    }

    /// <summary>
    /// Records the rectangle of each node the filter-region walk reports, then clips overhanging
    /// ones. The matrix falls back to the element's CTM, or to the identity when the context is not
    /// an SvgGraphicsElement.
    /// </summary>
    internal static Dictionary<FilterNode, RectangleF> ComputeRowBounds(IGraphicsFactory factory, FilterNode node, float lineHeight, SvgMatrix matrix)
    {
        var element = node.GetContext() as SvgGraphicsElement;
        matrix = matrix ?? (element != null ? element.GetCTM() : GeometryFactory.CreateVector6(1, 0, 0, 1, 0, 0));
        var bounds = new Dictionary<FilterNode, RectangleF>();
        node.ComputeFilterRegion(factory, matrix, (pos, item) =>
            {
                bounds[item] = pos;
                return pos;
            }, (m, item) => m);

        // Only non-group rectangles set the limit, which is the largest Bottom above the largest
        // Top plus five line heights. E.g. tops 0, 100, 200, bottoms 50, 300, 2000 and line height
        // 100 give threshold 700 and limit 300, so the 200–2000 rectangle is cut to height 100.
        var rects = bounds.Where(m => !(m.Key is ItemCollection16)).Select(m => m.Value).ToList();
        var maxHeight = rects.Count == 0 ? 0 : rects.Select(m => m.Top).Max();
        var limit = rects.Count == 0 ? 0 : rects.Select(m => m.Bottom).Where(m => m < maxHeight + 5 * lineHeight).Max();
        // Keys are copied to a list first because the dictionary is written inside the loop.
        foreach (var item in bounds.Select(n => n.Key).ToList())
        {
            var pos = bounds[item];
            if (pos.Bottom > limit)
            {
                pos.Height = limit - pos.Top;
                bounds[item] = pos;
            }
        }
        return bounds;
    }

    /// <summary>
    /// Returns (part for this page, part for later); either may be null. The node and each group
    /// child need an entry in mapPos, or the indexer throws.
    /// </summary>
    private Tuple<FilterNode, FilterNode> SplitNode(FilterNode node, RectangleF maxSize, Dictionary<FilterNode, RectangleF> mapPos)
    {
        var pos = mapPos[node];
        // Starts below the page, so the whole node waits. A Top equal to the page Bottom still
        // counts as on this page.
        if (pos.Top > maxSize.Bottom)
        {
            return Tuple.Create<FilterNode, FilterNode>(null, node);
        }
        if (pos.Bottom <= maxSize.Bottom)
        {
            return Tuple.Create<FilterNode, FilterNode>(node, null);
        }
        // A straddling group is split child by child, with each child's two parts added to
        // separate clones of the group.
        if (node is ItemCollection16)
        {
            var fits = node.Clone() as ItemCollection16;
            var rest = node.Clone() as ItemCollection16;
            foreach (var item in (ItemCollection16)node)
            {
                var result = SplitNode(item, maxSize, mapPos);
                if (result.Item1 != null)
                    fits.Add(result.Item1);
                if (result.Item2 != null)
                    rest.Add(result.Item2);
            }
            return Tuple.Create<FilterNode, FilterNode>(fits, rest);
        }
        // A straddling leaf is not divided: a clone goes on this page and the original carries on,
        // so it appears on both pages.
        return Tuple.Create<FilterNode, FilterNode>(node.Clone(), node);
    }
    /// <summary>
    /// Returns the layout and the usable area at the origin, which is the page size minus any
    /// non-empty margins, converted to Option15. E.g. width 210 with 20 on each side leaves 170
    /// before conversion.
    /// </summary>
    public Tuple<PageLayout2, RectangleF> BuildRow(int pageNumber)
    {
        PageLayout2 layout;
        if (pageNumber == 1)
            layout = GetFirstPageLayout();
        else if (pageNumber % 2 == 1)
            layout = GetOddPageLayout();
        else
            layout = GetEvenPageLayout();
        var width = layout.GetPageSize().GetWidth();
        var height = layout.GetPageSize().GetHeight();
        if (layout.GetMargins() != null)
        {
            if (!layout.GetMargins().GetLeft().IsEmpty())
                width -= layout.GetMargins().GetLeft().GetValue();
            if (!layout.GetMargins().GetRight().IsEmpty())
                width -= layout.GetMargins().GetRight().GetValue();
            if (!layout.GetMargins().GetBottom().IsEmpty())
                height -= layout.GetMargins().GetBottom().GetValue();
            if (!layout.GetMargins().GetTop().IsEmpty())
                height -= layout.GetMargins().GetTop().GetValue();
        }
        return new Tuple<PageLayout2, RectangleF>(layout, new RectangleF(0, 0, (float)width.ConvertTo(TagKind.Option15), (float)height.ConvertTo(TagKind.Option15)));
    }

    private PageLayout2 GetFirstPageLayout()
    {
        if (surface.GetFooter().GetFirst() != null)
            return surface.GetFooter().GetFirst();
        return GetOddPageLayout();
    }

    private PageLayout2 GetOddPageLayout()
    {
        if (surface.GetFooter().GetOdd() != null)
            return surface.GetFooter().GetOdd();
        return surface.GetFooter().GetDefault();
    }

    private PageLayout2 GetEvenPageLayout()
    {
        // The even layout is used only when both the odd and the even layout are set. Otherwise
        // the default layout is returned.
        if (surface.GetFooter().GetOdd() != null && surface.GetFooter().GetEven() != null)
            return surface.GetFooter().GetEven();
        return surface.GetFooter().GetDefault();
    }

    /// <summary>
    /// Holds a level and a child list; the second constructor keeps the given list itself, not a
    /// copy.
    /// </summary>
    private sealed class TreeNode
    {
        private int level;
        private List<TreeNode> children;

        public TreeNode(int level)
        {
            SetLevel(level);
            SetChildren(new List<TreeNode>());
        }

        public TreeNode(int level, List<TreeNode> children)
        {
            SetLevel(level);
            SetChildren(children);
        }

        public int Level()
        {
            return level;
        }

        private void SetLevel(int level)
        {
            this.level = level;
        }

        public List<TreeNode> GetChildren()
        {
            return children;
        }

        private void SetChildren(List<TreeNode> children)
        {
            this.children = children;
        }
    }
}
