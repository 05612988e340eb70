/*
 * Turns a tree of containers into layout rows and hands them to a page layout that writes shapes
 * into a store. The constructor applies the settings to the shared text-measure context, builds
 * the store and page state, and then picks a layout. Draw renders each container with the static
 * Render, passes the row to the layout's Accept and recurses into the children. Free mode splits
 * content into regions by marking a pixel occupancy grid. The other path builds rows from merged,
 * normalized line segments and flattens them. Dispose releases the page state and drops every
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Lays out and draws page regions.
/// </summary>
internal sealed class RegionRenderer : IDisposable
{
    private ShapeGroup4 store;
    private PageState2 pageState;
    private PageLayoutBase2 layout;
    private TextLayoutSettings settings;

    /// <summary>
    /// Sets line spacing on the current measure context, which is shared beyond this instance.
    /// Hyphenation is forced on for every mode except Free. CreateLayout runs last because it reads
    /// pageState and the hyphenate flag.
    /// </summary>
    internal RegionRenderer(TextLayoutSettings settings)
    {
        this.settings = settings;
        TextMeasureContext.GetCurrent().SetLineSpacing(this.settings.GetLineSpacing());

        if (this.settings.GetMode() != AlignMode2.Free)
        {
            this.settings.SetHyphenate(true);
        }

        this.store = new ShapeGroup4();
        this.pageState = new PageState2(this.store);
        this.pageState.SetUnderline(this.settings.GetKeepTogether());
        this.pageState.SetBrush(this.settings.GetMode());

        CreateLayout();
    }

    /// <summary>
    /// Fills two lists in the same cursor order: the returned bounds, and the items list for the
    /// partitioner, which is passed in and changed.
    /// </summary>
    private static List<RectangleF> CollectBounds(RegionLayout layout, List<SpatialPartitioner.Item> items)
    {
        var bounds = new List<RectangleF>();

        foreach (GridCursor cursor in layout)
        {
            bounds.Add(cursor.GetCurrent().GetBounds2());
            items.Add(new SpatialPartitioner.Item(cursor.GetCurrent().GetBounds2(), cursor.GetCurrent()));
        }

        return bounds;
    }

    /// <summary>
    /// Converts the node's pixel bounds to points. A node missing either child becomes one text
    /// line holding every element that intersects its area. A node with exactly one child produces
    /// such a line and also recurses into that child.
    /// </summary>
    private static void CollectRegions(RegionGridSplitter.Node node, SpatialPartitioner partitioner, RegionLayout result)
    {
        RectangleF area = RectangleF.FromLTRB(
            (float)UnitConversion.PixelsToPoints(node.Bounds.Left),
            (float)UnitConversion.PixelsToPoints(node.Bounds.Top),
            (float)UnitConversion.PixelsToPoints(node.Bounds.Right),
            (float)UnitConversion.PixelsToPoints(node.Bounds.Bottom));

        if (node.First == null || node.Second == null)
        {
            var found = new List<object>();
            partitioner.CollectIntersecting(area, found);

            var line = new TextLineLayout3();
            // The foreach cast throws InvalidCastException if an intersecting object is not a
            // PathNode2.
            foreach (PathNode2 element in found)
            {
                line.AddElement(element);
            }

            result.AddElement(line);
        }

        if (node.First != null)
        {
            CollectRegions(node.First, partitioner, result);
        }

        if (node.Second != null)
        {
            CollectRegions(node.Second, partitioner, result);
        }
    }

    /// <summary>
    /// The recorder is created before RemoveSmallText runs, while the RegionLayout is built after
    /// it. Layouts with more than 500 recorded elements first have their connected images merged.
    /// </summary>
    internal static LayoutRow Render(ContainerNode8 container, float height, float width, AlignMode2 mode, bool underline, bool strikethrough, RegionRenderer renderer)
    {
        container.MergeChildren();

        RegionLayout.LayoutRecorder recorder = RegionLayout.CreateRecorder(container.GetElement(), height, renderer, container.IsSelected());
        if (recorder.GetLayout().CountElements() > 500)
        {
            ImageMerger.MergeConnectedImages(recorder.GetLayout());
        }

        RemoveSmallText(container, renderer.settings.GetBaseline());

        LayoutRow row;
        var layout = new RegionLayout(container.GetElement(), mode, recorder.GetLayout().GetGroups(), recorder.GetLayout().GetClipEntries(), underline, strikethrough);

        if (mode == AlignMode2.Free)
        {
            var partitioner = new SpatialPartitioner();
            var items = new List<SpatialPartitioner.Item>();
            List<RectangleF> bounds = CollectBounds(layout, items);
            partitioner.BuildTree(items);

            // The grid has one byte per rounded pixel of the width and height; cells are set to 1
            // where any element's bounds fall.
            int columns = UnitConversion.PointsToRoundedPixels(width);
            int rows = UnitConversion.PointsToRoundedPixels(height);
            var grid = new byte[columns, rows];

            foreach (RectangleF area in bounds)
            {
                Rectangle pixels = Rectangle.FromLTRB(
                    UnitConversion.PointsToRoundedPixels(area.Left),
                    UnitConversion.PointsToRoundedPixels(area.Top),
                    UnitConversion.PointsToRoundedPixels(area.Right),
                    UnitConversion.PointsToRoundedPixels(area.Bottom));

                // Both loop ends are inclusive, so a rectangle from pixel 2 to pixel 4 marks cells
                // 2, 3 and 4.
                for (int x = pixels.Left; x <= pixels.Right; x++)
                {
                    for (int y = pixels.Top; y <= pixels.Bottom; y++)
                    {
                        // Drops cells outside the grid, including negative coordinates from bounds
                        // that start off the page.
                        if (x >= 0 && x < columns && y >= 0 && y < rows)
                        {
                            grid[x, y] = 1;
                        }
                    }
                }
            }

            var splitter = new RegionGridSplitter();
            splitter.Split(grid);

            var regions = new RegionLayout();
            CollectRegions(splitter.Root, partitioner, regions);
            layout = regions;

            // Marks recorded shape sequences that no region contains before the region tree is
            // built.
            MarkOverlaps(recorder.GetLayout(), layout);

            var builder = new TreeLayoutBuilder();
            row = builder.BuildTree(layout);
            GroupingPass.CollectNodes(row);
            // The recorded layout becomes the row's child list, and the output queue is then
            // appended after it.
            row.SetChildList(recorder.GetLayout());
            row.AddElement(recorder.GetOutputQueue());
        }
        else
        {
            // Default and scaled styles are applied only when the engine asks for a refresh.
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().ShouldRefresh())
            {
                LineSegmentMerger.ApplyDefaultStyle(layout);
                LineSegmentMerger.ApplyScaledStyle(layout);
            }

            row = BuildRows(layout, recorder.GetLayout());
            row = FlattenRows(row);
            row.AddElement(recorder.GetOutputQueue());
        }

        return row;
    }

    /// <summary>
    /// Marks the recorded sequences that no element of the layout contains, then merges them in and
    /// normalizes the lines. Next it unpacks the groups that hit the given areas and builds the
    /// tree. Group processing and simplifying run only when the engine flags ask for them. Through
    /// the two-argument overload, matches is empty and ExtractMatches moves nothing.
    /// </summary>
    private static LayoutRow BuildRows(RegionLayout layout, RegionLayout recorded, RegionLayout matches)
    {
        TextLayoutSettings engine = TextMeasureContext.GetCurrent().GetLayoutEngine();

        MarkOverlaps(recorded, layout);
        layout.AppendAll(recorded);

        if (engine.ShouldRefresh())
        {
            LineSegmentMerger.ResetLayout(layout);
        }

        LineSegmentMerger.NormalizeLines(layout);
        ExtractMatches(layout, matches);
        layout.AppendAll(matches);

        var builder = new TreeLayoutBuilder();
        LayoutRow row = builder.BuildTree(layout);

        if (engine.ShouldRefresh())
        {
            GroupingPass.ProcessGroups(row);
        }

        if (engine.GetClipToBounds())
        {
            row = GroupingPass.Simplify(row);
        }

        return row;
    }

    /// <summary>
    /// Considers only ShapeSequence items with non-empty bounds. A sequence is marked when
    /// SelectNested on the target, called with 0.75, returns no elements.
    /// </summary>
    internal static void MarkOverlaps(RegionLayout source, RegionLayout target)
    {
        foreach (GridCursor cursor in source)
        {
            var sequence = cursor.GetCurrent() as ShapeSequence;
            if (sequence == null)
            {
                continue;
            }

            RectangleF bounds = sequence.GetBounds2();
            if (bounds.IsEmpty)
            {
                continue;
            }

            if (!target.SelectNested(sequence.GetBounds2(), 0.75f).HasElements())
            {
                sequence.SetMarked(true);
            }
        }
    }

    /// <summary>
    /// For each area, every group that intersects it has its inner elements copied out and its own
    /// slot cleared. Matches that are not groups stay in place. The copied elements are appended to
    /// the end of the layout.
    /// </summary>
    internal static void ExtractMatches(RegionLayout layout, RegionLayout areas)
    {
        var extracted = new RegionLayout();

        foreach (GridCursor cursor in areas)
        {
            foreach (GridCursor match in layout.SelectIntersecting(cursor.GetCurrent().GetBounds2()))
            {
                var group = match.GetCurrent() as ElementGroup;
                if (group != null)
                {
                    foreach (GridCursor inner in group)
                    {
                        extracted.AddElement(inner.GetCurrent());
                    }

                    match.ClearCurrent();
                }
            }
        }

        layout.AppendAll(extracted);
    }

    private static LayoutRow BuildRows(RegionLayout layout, RegionLayout recorded)
    {
        return BuildRows(layout, recorded, new RegionLayout());
    }

    /// <summary>
    /// Flow uses ParagraphLayout and Free uses ItemProcessor; any other mode throws, so the
    /// constructor fails for it. Force-relayout copies the hyphenate flag, which the constructor
    /// has already set to true for Flow.
    /// </summary>
    private void CreateLayout()
    {
        AlignMode2 mode = settings.GetMode();

        if (mode == AlignMode2.Flow)
        {
            layout = new ParagraphLayout(pageState);
        }
        else if (mode == AlignMode2.Free)
        {
            layout = new ItemProcessor(pageState);
        }
        else
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580670703));
        }

        layout.SetForceRelayout(settings.GetHyphenate());
    }

    /// <summary>
    /// Passes this instance and the settings' mode, underline and strikethrough flags on to the
    /// static Render.
    /// </summary>
    private LayoutRow Render(ContainerNode8 container, float height, float width, RegionRenderer renderer)
    {
        return Render(container, height, width, settings.GetMode(), settings.GetUnderline(), settings.GetStrikethrough(), this);
    }

    /// <summary>
    /// Recursively lifts the contents of nested rows into one new row, keeps other elements in
    /// order, then splits mixed text lines.
    /// </summary>
    private static LayoutRow FlattenRows(LayoutRow row)
    {
        var result = new LayoutRow(false);

        foreach (GridCursor cursor in row)
        {
            var nested = cursor.GetCurrent() as LayoutRow;
            if (nested != null)
            {
                result.AddFromGroup(FlattenRows(nested));
                continue;
            }

            result.AddElement(cursor.GetCurrent());
        }

        GroupFragments(result);

        return result;
    }

    /// <summary>
    /// Splits each text line that contains shape sequences into runs. For elements A, S, B, C,
    /// where S is a sequence, the result is line [A], then S, then line [B, C]. The original line
    /// is emptied and pruned, and the pieces are added at the end of the row, so they move after
    /// the row's other elements.
    /// </summary>
    internal static void GroupFragments(LayoutRow row)
    {
        var collected = new RegionLayout();

        foreach (GridCursor cursor in row)
        {
            var line = cursor.GetCurrent() as TextLineLayout3;
            if (line == null)
            {
                continue;
            }

            bool hasShapes = false;
            foreach (GridCursor inner in line)
            {
                if (inner.GetCurrent() is ShapeSequence)
                {
                    hasShapes = true;
                    break;
                }
            }

            if (hasShapes)
            {
                var current = new TextLineLayout3();

                for (int rowIndex = 0; rowIndex < line.RowCount(); rowIndex++)
                {
                    PathSegmentList segments = line[rowIndex];

                    for (int i = 0; i < segments.GetCount(); i++)
                    {
                        PathNode2 element = segments[i];

                        if (element is ShapeSequence)
                        {
                            // Closes the current run before a sequence, so text on either side of
                            // it never shares a line.
                            if (current.CountElements() != 0)
                            {
                                collected.AddElement(current);
                                current = new TextLineLayout3();
                            }

                            collected.AddElement(element);
                        }
                        else
                        {
                            current.AddElement(element);
                        }
                    }
                }

                // Flushes the trailing run; without this the text after the last sequence would be
                // lost.
                if (current.CountElements() != 0)
                {
                    collected.AddElement(current);
                }

                line.ResetRows();
            }
        }

        row.PruneEmptyGroups();
        row.AddFromGroup(collected);
    }

    /// <summary>
    /// Arranges the layout only at this top level. When alignment is 0 it uses the row bounds;
    /// otherwise it uses the union of the row bounds and the measured container bounds. Children go
    /// through the other overload, which does not arrange again. A rejected row throws.
    /// </summary>
    internal void Draw(ContainerNode8 container, SizeF size)
    {
        LayoutRow row = this.Render(container, size.Height, size.Width, this);

        if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignment() == 0)
        {
            layout.ArrangeLayout(size, row.GetBounds2());
        }
        else
        {
            layout.ArrangeLayout(size, RectangleF.Union(new RectangleNormalizer().MeasureBounds(container.GetElement()), row.GetBounds2()));
        }

        if (!layout.Accept(row))
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580670604));
        }

        foreach (ContainerNode8 child in container.GetChildren())
        {
            Draw(child, size.Height, size.Width);
        }
    }

    /// <summary>
    /// A layer is added unless the container is visible with a weight of exactly zero. The finally
    /// block checks the same condition, so the layer is removed even when Accept or a child draw
    /// throws.
    /// </summary>
    internal void Draw(ContainerNode8 container, float height, float width)
    {
        SceneNode layer = null;

        try
        {
            LayoutRow row = this.Render(container, height, width, this);

            if (!(container.IsVisible() && container.GetWeight().Equals(0f)))
            {
                layer = layout.AddLayer(container);
            }

            if (!layout.Accept(row))
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580670604));
            }

            foreach (ContainerNode8 child in container.GetChildren())
            {
                Draw(child, height, width);
            }
        }
        finally
        {
            if (!(container.IsVisible() && container.GetWeight().Equals(0f)))
            {
                layout.RemoveLayer(layer);
            }
        }
    }

    /// <summary>
    /// Returns the document held by the page state, while GetStore returns the group created in the
    /// constructor.
    /// </summary>
    internal ShapeGroup4 GetOutput()
    {
        return this.pageState.GetDocument();
    }

    internal ShapeGroup4 GetStore()
    {
        return this.store;
    }

    /// <summary>
    /// Disposes.
    /// </summary>
    public void Dispose()
    {
        // Releases the page state before dropping it; the instance cannot be used after this call.
        store = null;
        pageState.Release();
        pageState = null;
        layout = null;
        settings = null;
    }

    /// <summary>
    /// Does nothing when there is no threshold. The loop walks backwards so that removing a child
    /// does not shift indices not yet visited. Blocks whose font size is at or below the threshold
    /// are removed: with 4, size 4 goes and size 4.5 stays.
    /// </summary>
    private static void RemoveSmallText(ContainerNode8 container, float? threshold)
    {
        if (!threshold.HasValue)
        {
            return;
        }

        ElementNode6 element = container.GetElement();
        for (int i = element.GetChildCount() - 1; i >= 0; i--)
        {
            Node5 child = element[i];
            var block = child as TextBlock2;
            if (block != null)
            {
                if (block.GetFont().GetSize() <= threshold.Value)
                {
                    element.RemoveChild(child);
                }
            }
        }
    }
}
