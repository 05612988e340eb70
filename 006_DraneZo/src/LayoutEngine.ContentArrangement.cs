/*
 * Runs a flex-style layout for one box, splitting its children into lines along a main axis picked
 * from the flex direction and then sizing and placing them. ArrangeContent either reuses the
 * lines, width and horizontal margins from a cached constraint or builds them with BuildLines, and
 * passes them to PlaceLines. BuildLines works in a fixed order: it finds the available main and
 * cross space, prepares each item's base and hypothetical sizes, breaks items into lines, resolves
 * flexible lengths per line, lays each item out to learn its cross size and baseline, sizes the
 * lines, and then positions items on both axes. Each stage reads sizes, margins and flags that
 * earlier stages wrote onto the items, so the stages cannot be reordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class LayoutEngine
{
    /// <summary>
    /// Row and RowReverse make width the main axis; every other direction makes height the main
    /// axis. The opposite dimension becomes the cross axis.
    /// </summary>
    public static ArrangeResult ArrangeContent(LayoutHost host, LayoutBox box, Dimension limit, Constraints constraints, ByteStream parent, LayoutOptions options, bool nested, List<FloatRegion> floats, List<FloatRegion> topFloats, List<FloatRegion> pendingFloats)
    {
        FlowDirection direction = box.Style().FlexDirection();
        PositionFlags mainAxis, crossAxis;
        if (direction == FlowDirection.Row || direction == FlowDirection.RowReverse)
        {
            mainAxis = PositionFlags.Width;
            crossAxis = PositionFlags.Height;
        }
        else
        {
            mainAxis = PositionFlags.Height;
            crossAxis = PositionFlags.Width;
        }
        // When the constraints object is a CachedLayout, its stored lines are reused and line
        // building is skipped; any other constraints object leads to a full BuildLines pass.
        CachedLayout cached = (object)constraints as CachedLayout;
        // BeginLayout runs before either branch, so the host is prepared whether the lines come
        // from the cache or are built fresh.
        host.BeginLayout();
        List<LineGroup<Tuple<int, ByteStream>>> lines;
        if (cached != null)
        {
            lines = cached.Lines();
            // The cached branch restores the width and horizontal margins, because the build
            // branch would otherwise have set these on the box as a side effect.
            box.SetWidth(cached.Width());
            box.SetMarginLeft(cached.MarginLeft());
            box.SetMarginRight(cached.MarginRight());
        }
        else
        {
            lines = BuildLines(host, box, limit, parent, options, nested, floats, topFloats, pendingFloats, mainAxis, crossAxis);
        }
        // Both branches end here, so PlaceLines receives the same arguments and the main axis
        // whether the lines were cached or just built.
        return PlaceLines(host, box, limit, constraints, options, nested, floats, topFloats, pendingFloats, mainAxis, lines);
    }

    /// <summary>
    /// Builds and fully positions the flex lines for the box, using limit as the far edge on the
    /// vertical axis and parent as the reference for widths and definite heights. Each line entry
    /// pairs a child's index in the order-sorted sequence with the child node. The method mutates
    /// the box and its children directly: sizes, margins, limits, positions and flex bookkeeping
    /// are written onto them as it goes.
    /// </summary>
    private static List<LineGroup<Tuple<int, ByteStream>>> BuildLines(LayoutHost host, LayoutBox box, Dimension limit, ByteStream parent, LayoutOptions options, bool nested, List<FloatRegion> floats, List<FloatRegion> topFloats, List<FloatRegion> pendingFloats, PositionFlags mainAxis, PositionFlags crossAxis)
    {
        // The available main space is the box's own definite main size when it has one. Otherwise
        // it is the parent's space minus this box's margins, padding and borders.
        Dimension availableMain = default(Dimension);
        Dimension mainSize = mainAxis == PositionFlags.Width ? box.Width() : box.Height();
        if (!mainSize.IsAuto())
        {
            availableMain = mainSize;
        }
        else if (mainAxis == PositionFlags.Width)
        {
            Dimension parentWidth = parent.Width();
            // Auto margins count as zero here. For example, a parent width of 500 with margin-left
            // 20, auto margin-right, padding 10+10 and borders 1+1 leaves 458.
            Dimension withoutLeft = parentWidth - (box.MarginLeft().IsAuto() ? (Dimension)0 : box.MarginLeft());
            availableMain = withoutLeft - (box.MarginRight().IsAuto() ? (Dimension)0 : box.MarginRight()) - box.PaddingLeft() - box.PaddingRight() - box.BorderLeft() - box.BorderRight();
        }
        else
        {
            // On the vertical main axis, the starting space is the distance from the box top to
            // the limit. It is then capped by the parent's height when that height is definite.
            float space = (float)(limit - box.Top());
            if (!parent.Height().IsAuto())
            {
                space = Math.Min(space, (float)parent.Height());
            }
            Dimension withoutTop = (Dimension)space - (box.MarginTop().IsAuto() ? (Dimension)0 : box.MarginTop());
            availableMain = withoutTop - (box.MarginBottom().IsAuto() ? (Dimension)0 : box.MarginBottom()) - box.PaddingTop() - box.PaddingBottom() - box.BorderTop() - box.BorderBottom();
        }

        // The available cross space follows the same pattern. The vertical case starts from the
        // content top rather than the box top, and all vertical margins are subtracted as they
        // stand.
        Dimension availableCross = default(Dimension);
        Dimension crossSize = crossAxis == PositionFlags.Width ? box.Width() : box.Height();
        if (!crossSize.IsAuto())
        {
            availableCross = crossSize;
        }
        else if (crossAxis == PositionFlags.Height)
        {
            float space = (float)(limit - box.ContentTop());
            if (!parent.Height().IsAuto())
            {
                space = Math.Min(space, (float)parent.Height());
            }
            availableCross = (Dimension)space - box.MarginTop() - box.MarginBottom() - box.PaddingTop() - box.PaddingBottom() - box.BorderTop() - box.BorderBottom();
        }
        else
        {
            availableCross = parent.Width() - box.MarginLeft() - box.MarginRight() - box.PaddingLeft() - box.PaddingRight() - box.BorderLeft() - box.BorderRight();
        }

        ChildList children = box.Children();
        // Auto top and bottom margins are resolved to zero right after the box is resolved against
        // its parent. Table nodes also lose their auto left and right margins, so only non-table
        // boxes keep auto horizontal margins into the later stages.
        LayoutHelpers.ResolveBox((ByteStream)box, parent);
        if (box.MarginTop().IsAuto())
        {
            box.SetMarginTop((Dimension)0);
        }
        if (box.MarginBottom().IsAuto())
        {
            box.SetMarginBottom((Dimension)0);
        }
        if (box is TableNode2)
        {
            if (box.MarginLeft().IsAuto())
            {
                box.SetMarginLeft((Dimension)0);
            }
            if (box.MarginRight().IsAuto())
            {
                box.SetMarginRight((Dimension)0);
            }
        }

        // The container is built from the box and its children through Include and serves as the
        // reference box for item sizing. A PlaceholderNode has its width resolved against the
        // parent; any other container takes its measured box width.
        IQuerySession container = ((IQuerySession)box).Include(children);
        if (container is PlaceholderNode)
        {
            LayoutRunner.ResolveWidth(host, container, parent);
        }
        else
        {
            container.SetWidth((Dimension)TextMeasurer.MeasureBoxWidth(host, (ByteStream)container));
        }

        // Runs once per matched item. It resolves the item against the container, sets its minimum
        // size limits, computes its flex base size and stores a clamped hypothetical main size.
        // Invisible items are skipped at once, so they keep no flex data from this pass.
        Func<Tuple<Constraints, ByteStream>, bool> prepareItem = pair =>
        {
            Constraints itemConstraints = pair.Item1;
            ByteStream item = pair.Item2;
            if (!item.IsVisible())
            {
                return true;
            }
            // Only an item with an auto width that is allowed to stretch is resolved with the main
            // axis as its stretch axis; all others get no stretch axis.
            PositionFlags stretchAxis = item.Style().HasAutoWidth() && item.Style().CanStretch() ? mainAxis : PositionFlags.None;
            LayoutHelpers.ResolveBox(item, Tuple.Create(container.Width(), Dimension.Undefined), stretchAxis);
            // Every item starts at the container's content origin, and the justify and
            // cross-alignment stages later overwrite this position.
            item.SetLeft(container.ContentLeft());
            item.SetTop(container.ContentTop());

            // For an auto min-width on an IQuerySession item with both overflow values zero, the
            // minimum becomes the smaller of its definite width (or infinity) and its measured
            // content width. The measurement uses a probe copy with auto width and no min or max.
            if (item.Style().MinWidth().IsAuto() && item is IQuerySession && item.Style().OverflowX() == 0 && item.Style().OverflowY() == 0)
            {
                Dimension widthLimit = !item.Width().IsAuto() ? item.Width() : Dimension.Infinity;
                ByteStream widthProbe = ((IQuerySession)item).Include(item.Children());
                widthProbe.ApplyEdges(item.Style().Edges());
                widthProbe.Style().SetWidth(Dimension.Auto);
                widthProbe.Style().SetMinWidth(Dimension.Undefined);
                widthProbe.Style().SetMaxWidth(Dimension.Infinity);
                float contentWidth = TextMeasurer.MeasureContentWidth(host, widthProbe, false);
                item.SetMinWidthLimit((Dimension)Math.Min((float)widthLimit, contentWidth));
            }
            else if (!item.Style().MinWidth().IsAuto() && item.Style().BoxSizing() == ResizeMode.BorderBox)
            {
                item.SetMinWidthLimit(item.MinWidthLimit() - (item.BorderLeft() + item.BorderRight() + item.PaddingLeft() + item.PaddingRight()));
            }

            // The auto min-height uses a full measurement of a probe with auto height. The
            // measurement gets fresh, empty float lists, so it cannot change the real float lists
            // passed into this method.
            if (item.Style().MinHeight().IsAuto() && item is IQuerySession)
            {
                Dimension heightLimit = !item.Height().IsAuto() ? item.BoxHeight() : Dimension.Infinity;
                ByteStream heightProbe = ((IQuerySession)item).Include(item.Children());
                heightProbe.ApplyEdges(item.Style().Edges());
                heightProbe.Style().SetHeight(Dimension.Auto);
                heightProbe.Style().SetMinHeight(Dimension.Undefined);
                heightProbe.Style().SetMaxHeight(Dimension.Infinity);
                heightProbe = LayoutRunner.MeasureNode(host, heightProbe, Dimension.Infinity, itemConstraints, container, options, nested, new List<FloatRegion>(), new List<FloatRegion>(), new List<FloatRegion>(), new List<Dimension>()).Node();
                float contentHeight = (float)heightProbe.Height();
                // A probe that measures zero height, has an auto height and no children takes the
                // box's height when that height is fixed. The minimum then follows from the
                // measured content height and the definite height.
                if (contentHeight == 0f && heightProbe.Style().Height().IsAuto() && heightProbe.Children().Count == 0 && box.Height().IsFixed())
                {
                    item.SetHeight(box.Height());
                }
                item.SetMinHeightLimit((Dimension)Math.Min((float)heightLimit, contentHeight));
            }
            else if (!item.Style().MinHeight().IsAuto() && item.Style().BoxSizing() == ResizeMode.BorderBox)
            {
                item.SetMinHeightLimit(item.MinHeightLimit() - (item.BorderTop() + item.BorderBottom() + item.PaddingTop() + item.PaddingBottom()));
            }

            item.ApplyEdges(item.Style().Edges());
            Dimension basis;
            // A flex-basis of kind 3 takes the item's content flex basis; any other basis is
            // resolved as a length against the available main space. The item's main size is then
            // resolved against the same space.
            if (item.Style().FlexBasis().IsKind(3))
            {
                basis = item.ContentFlexBasis();
            }
            else
            {
                basis = LayoutHelpers.ResolveLength(item, StringTable2.Get(734543884), item.Style().FlexBasis(), availableMain);
            }
            if (mainAxis == PositionFlags.Width)
            {
                item.SetWidth(LayoutHelpers.ResolveLength(item, StringTable2.Get(734850603), item.Style().Width(), availableMain));
            }
            else
            {
                item.SetHeight(LayoutHelpers.ResolveLength(item, StringTable2.Get(734849531), item.Style().Height(), availableMain));
            }

            // An auto basis falls back to the styled main size. If that size is auto too, the
            // basis becomes a kind-3 value, which sends the item to content measurement further
            // down. Otherwise the basis is the border-box or box size plus any non-auto margins.
            if (basis.IsAuto())
            {
                Dimension styledSize = mainAxis == PositionFlags.Width ? item.Style().Width() : item.Style().Height();
                if (styledSize.IsAuto())
                {
                    basis = Dimension.OfKind(3);
                }
                else if (mainAxis == PositionFlags.Width)
                {
                    basis = item.Style().BoxSizing() == ResizeMode.BorderBox ? item.Width() : item.BoxWidth();
                    if (!item.MarginLeft().IsAuto())
                    {
                        basis += item.MarginLeft();
                    }
                    if (!item.MarginRight().IsAuto())
                    {
                        basis += item.MarginRight();
                    }
                }
                else
                {
                    basis = item.Style().BoxSizing() == ResizeMode.BorderBox ? item.Height() : item.BoxHeight();
                    if (!item.MarginTop().IsAuto())
                    {
                        basis += item.MarginTop();
                    }
                    if (!item.MarginBottom().IsAuto())
                    {
                        basis += item.MarginBottom();
                    }
                }
            }
            else
            {
                if (mainAxis == PositionFlags.Width)
                {
                    if (!item.MarginLeft().IsAuto())
                    {
                        basis += item.MarginLeft();
                    }
                    if (!item.MarginRight().IsAuto())
                    {
                        basis += item.MarginRight();
                    }
                }
                else
                {
                    if (!item.MarginTop().IsAuto())
                    {
                        basis += item.MarginTop();
                    }
                    if (!item.MarginBottom().IsAuto())
                    {
                        basis += item.MarginBottom();
                    }
                }
                item.SetOuterFlexBasis(basis);
            }

            // A basis of any kind other than 3 becomes the flex base size directly. A kind-3 basis
            // first resets the styled main size to auto and then measures the item.
            if (!basis.IsKind(3))
            {
                item.SetFlexBaseSize(basis);
            }
            else
            {
                if (mainAxis == PositionFlags.Width)
                {
                    item.Style().SetWidth(Dimension.Auto);
                }
                else
                {
                    item.Style().SetHeight(Dimension.Auto);
                }
                // For a width main axis, a LayoutBox item is measured with MeasureBoxWidth and any
                // other item with MeasureWidth.
                if (mainAxis == PositionFlags.Width)
                {
                    item.SetFlexBaseSize((Dimension)(item is LayoutBox ? TextMeasurer.MeasureBoxWidth(host, item) : TextMeasurer.MeasureWidth(host, item)));
                }
                else
                {
                    // For a height main axis, a copy (a clone for leaf nodes) is given the largest
                    // width and measured. Its outer height becomes the base size. Unlike the
                    // min-height probe, this measurement receives the real float lists.
                    ByteStream copy;
                    if (!(item is LeafNode))
                    {
                        copy = ((IQuerySession)item).Include(item.Children());
                    }
                    else
                    {
                        copy = item.Clone();
                    }
                    copy.SetWidth(Dimension.MaxValue);
                    copy = LayoutRunner.MeasureNode(host, copy, Dimension.MaxValue, itemConstraints, container, options, nested, floats, pendingFloats, topFloats, new List<Dimension>()).Node();
                    item.SetFlexBaseSize(copy.OuterHeight());
                }
            }

            // The hypothetical width is found by removing borders, padding and non-auto margins
            // from the base size, clamping that inner size to the min and max limits, and adding
            // the edges back. For example, a base of 220 with 20 of edges and a max of 150 gives
            // 150 + 20 = 170.
            if (mainAxis == PositionFlags.Width)
            {
                Dimension size = item.FlexBaseSize();
                Dimension edges = item.BorderLeft() + item.BorderRight() + item.PaddingLeft() + item.PaddingRight();
                if (!item.MarginLeft().IsAuto())
                {
                    edges += item.MarginLeft();
                }
                if (!item.MarginRight().IsAuto())
                {
                    edges += item.MarginRight();
                }
                size -= edges;
                size = Dimension.Max(item.MinWidthLimit(), Dimension.Min(size, item.MaxWidthLimit()));
                size += edges;
                item.SetHypotheticalMainSize((float)size);
            }
            // On the height axis the clamp applies to the base size directly, with no edges
            // removed first.
            if (mainAxis == PositionFlags.Height)
            {
                item.SetHypotheticalMainSize((float)Dimension.Max(item.MinHeightLimit(), Dimension.Min(item.FlexBaseSize(), item.MaxHeightLimit())));
            }
            return true;
        };
        SequenceHelpers.ForEach<Tuple<Constraints, ByteStream>>(box.MatchItems(null), prepareItem, () => { });

        // After all items are prepared, the box's own main size is settled. Widths come from the
        // overflow resolver or normal width resolution. A height comes from the styled height, or
        // else from the sum of visible children's hypothetical sizes plus their vertical borders
        // and padding.
        if (mainAxis == PositionFlags.Width)
        {
            if (box.HasOverflow())
            {
                OverflowResolver.Resolve(box, host, parent);
            }
            else
            {
                LayoutRunner.ResolveWidth(host, box, parent);
            }
        }
        else
        {
            if (!box.Style().Height().IsAuto())
            {
                box.SetHeight(box.Style().Height());
            }
            else
            {
                box.SetHeight((Dimension)0);
                for (int index = 0; index < children.Count; index++)
                {
                    ByteStream child = children[index];
                    if (child.IsVisible())
                    {
                        Dimension outer = (Dimension)child.HypotheticalMainSize() + child.BorderTop() + child.BorderBottom() + child.PaddingTop() + child.PaddingBottom();
                        box.SetHeight(box.Height() + outer);
                    }
                }
            }
        }

        List<LineGroup<Tuple<int, ByteStream>>> lines = new List<LineGroup<Tuple<int, ByteStream>>>();
        List<Tuple<int, ByteStream>> current = new List<Tuple<int, ByteStream>>();
        float lineLength = 0f;
        // Lines break against the box's main size as it stands after the step above, not against
        // availableMain.
        Dimension mainLimit = mainAxis == PositionFlags.Width ? box.Width() : box.Height();
        // Children are sorted by their order value; LINQ OrderBy is stable, so ties keep their
        // child order. The index is assigned after sorting, so each key is the child's position in
        // the sorted sequence.
        var ordered = children
            .Select(child => Tuple.Create(child, child.Style().Order()))
            .OrderBy(pair => pair.Item2)
            .ToList()
            .Select((pair, index) => Tuple.Create(index, pair.Item1));

        foreach (Tuple<int, ByteStream> entry in ordered)
        {
            int key = entry.Item1;
            ByteStream child = entry.Item2;
            if (child.IsVisible())
            {
                lineLength += child.HypotheticalMainSize();
                // When wrapping is on and the running length passes the limit, a new line starts.
                // For example, with a limit of 300 and sizes 120, 120, 120, the third item brings
                // the length to 360 and starts a second line with length 120. With NoWrap, all
                // visible items share one line.
                if (box.Style().FlexWrap() != WrapDirection.NoWrap && (Dimension)lineLength > mainLimit)
                {
                    if (current.Count > 0)
                    {
                        lines.Add(new LineGroup<Tuple<int, ByteStream>>(current));
                        current = new List<Tuple<int, ByteStream>> { Tuple.Create(key, child) };
                        lineLength = child.HypotheticalMainSize();
                    }
                    else
                    {
                        current.Add(Tuple.Create(key, child));
                        lines.Add(new LineGroup<Tuple<int, ByteStream>>(current));
                        current = new List<Tuple<int, ByteStream>>();
                        lineLength = 0f;
                    }
                }
                else
                {
                    current.Add(Tuple.Create(key, child));
                }
            }
        }

        if (current.Count > 0)
        {
            lines.Add(new LineGroup<Tuple<int, ByteStream>>(current));
        }

        // Wrap-reverse reverses the line order. Reverse flex directions reverse the items inside
        // each line, which is also why justify-content start and end are swapped further down.
        if (box.Style().FlexWrap() == WrapDirection.WrapReverse)
        {
            lines.Reverse();
        }

        if (box.Style().FlexDirection() == FlowDirection.ColumnReverse || box.Style().FlexDirection() == FlowDirection.RowReverse)
        {
            foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
            {
                line.Reverse();
            }
        }

        foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
        {
            string mode;
            // Each line picks one of two modes. The first mode string is chosen when the line's
            // hypothetical sizes sum to less than availableMain, and the item's flex factor then
            // comes from flex-grow. Otherwise the second string is chosen and the factor comes
            // from flex-shrink.
            if ((Dimension)line.Sum(entry => entry.Item2.HypotheticalMainSize()) < availableMain)
            {
                mode = StringTable2.Get(735946592);
            }
            else
            {
                mode = StringTable2.Get(735946605);
            }

            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                if (mode == StringTable2.Get(735946592))
                {
                    item.SetFlexFactor(item.Style().FlexGrow().ToInt32());
                }
                else
                {
                    item.SetFlexFactor(item.Style().FlexShrink().ToInt32());
                }

                // An item is frozen at its hypothetical size when its factor is zero, when growing
                // but its max limit already pulled the hypothetical size below the base, or when
                // shrinking but its min limit already raised it above the base.
                if (item.FlexFactor() == 0 || (mode == StringTable2.Get(735946592) && item.FlexBaseSize() > (Dimension)item.HypotheticalMainSize()) || (mode == StringTable2.Get(735946605) && item.FlexBaseSize() < (Dimension)item.HypotheticalMainSize()))
                {
                    item.SetTargetMainSize(item.HypotheticalMainSize());
                    item.SetFrozen(true);
                }
                else
                {
                    item.SetFrozen(false);
                }
            }

            // The initial free space is computed once per line, before the loop. Frozen items
            // count with their target size and unfrozen items with their base size.
            Dimension initialFree = availableMain;
            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                if (item.IsFrozen())
                {
                    initialFree -= (Dimension)item.TargetMainSize();
                }
                else
                {
                    initialFree -= item.FlexBaseSize();
                }
            }

            // Each pass spreads the remaining free space over the unfrozen items, clamps them to
            // their limits, and freezes items according to the sign of the total violation. The
            // line is resolved when every item is frozen.
            while (SequenceHelpers.Count(line.Where(entry => entry.Item2.IsFrozen())) != line.Count)
            {
                int factorSum = 0;
                Dimension remainingFree = availableMain;
                foreach (Tuple<int, ByteStream> entry in line)
                {
                    ByteStream item = entry.Item2;
                    if (item.IsFrozen())
                    {
                        remainingFree -= (Dimension)item.TargetMainSize();
                    }
                    else
                    {
                        remainingFree -= item.FlexBaseSize();
                        factorSum += item.FlexFactor();
                    }
                }

                // The factor sum is an integer, so a sum below 1 means zero or less, and
                // multiplying by it turns the initial free space into zero or a negative value.
                if (factorSum < 1)
                {
                    initialFree *= (Dimension)factorSum;
                }
                if (initialFree == Dimension.Infinity)
                {
                    initialFree = Dimension.MaxValue;
                }
                if (remainingFree == Dimension.Infinity)
                {
                    remainingFree = Dimension.MaxValue;
                }

                // Each magnitude is log10 truncated to an integer, and zero for non-positive
                // space. For example, 1500 gives 3 and 40 gives 1.
                Dimension initialMagnitude = initialFree > (Dimension)0 ? (Dimension)(int)Math.Log10((float)initialFree) : Dimension.Zero;
                Dimension remainingMagnitude = remainingFree > (Dimension)0 ? (Dimension)(int)Math.Log10((float)remainingFree) : Dimension.Zero;
                // Only a factor sum below 1 lets the scaled initial space replace the remaining space.
                if (factorSum < 1 && initialMagnitude < remainingMagnitude)
                {
                    remainingFree = initialFree;
                }

                // An undefined remaining space leaves every unfrozen item at its base size.
                if (remainingFree == Dimension.Undefined)
                {
                    foreach (Tuple<int, ByteStream> entry in line)
                    {
                        ByteStream item = entry.Item2;
                        if (!item.IsFrozen())
                        {
                            item.SetTargetMainSize((float)item.FlexBaseSize());
                        }
                    }
                }
                else
                {
                    // The scaled shrink factor is the inner base size (base minus horizontal
                    // borders and padding) times flex-shrink. Larger items therefore give up more
                    // space when shrinking.
                    float shrinkSum = 0f;
                    float growSum = 0f;
                    foreach (Tuple<int, ByteStream> entry in line)
                    {
                        ByteStream item = entry.Item2;
                        if (!item.IsFrozen())
                        {
                            Dimension innerBase = item.FlexBaseSize() - item.BorderLeft() - item.BorderRight() - item.PaddingRight() - item.PaddingLeft();
                            item.SetScaledShrinkFactor((float)(innerBase * item.Style().FlexShrink()));
                            shrinkSum += item.ScaledShrinkFactor();
                            growSum += (float)item.Style().FlexGrow();
                        }
                    }

                    foreach (Tuple<int, ByteStream> entry in line)
                    {
                        ByteStream item = entry.Item2;
                        if (!item.IsFrozen())
                        {
                            // When growing, each item gets a share of the remaining space in
                            // proportion to its flex-grow. For example, with 300 available, bases
                            // 100 and 50 and grow 1 and 2, the remaining 150 splits as 50 and 100,
                            // giving 150 each.
                            if (mode == StringTable2.Get(735946592))
                            {
                                Dimension ratio = item.Style().FlexGrow() / (Dimension)growSum;
                                item.SetTargetMainSize((float)(item.FlexBaseSize() + remainingFree * ratio));
                            }
                            else if (mode == StringTable2.Get(735946605))
                            {
                                if (shrinkSum == 0f)
                                {
                                    item.SetTargetMainSize((float)item.FlexBaseSize());
                                }
                                else
                                {
                                    float ratio = item.ScaledShrinkFactor() / shrinkSum;
                                    item.SetTargetMainSize((float)(item.FlexBaseSize() + remainingFree * (Dimension)ratio));
                                }
                            }
                        }
                    }
                }

                // Violations are reset for all items, so frozen items report zero. Unfrozen items
                // are clamped to their max, then their min, then zero; the recorded violation is
                // negative for a max clamp and positive for a min or zero clamp.
                foreach (Tuple<int, ByteStream> entry in line)
                {
                    ByteStream item = entry.Item2;
                    item.SetViolation(0f);
                    if (!item.IsFrozen())
                    {
                        float maxSize, minSize;
                        if (mainAxis == PositionFlags.Width)
                        {
                            maxSize = (float)item.MaxWidthLimit();
                            minSize = (float)item.MinWidthLimit();
                        }
                        else
                        {
                            maxSize = (float)item.MaxHeightLimit();
                            minSize = (float)item.MinHeightLimit();
                        }

                        if (item.TargetMainSize() > maxSize)
                        {
                            item.SetViolation(item.Violation() + (item.TargetMainSize() - maxSize));
                            item.SetTargetMainSize(maxSize);
                        }
                        if (item.TargetMainSize() < minSize)
                        {
                            item.SetViolation(item.Violation() + (item.TargetMainSize() - minSize));
                            item.SetTargetMainSize(minSize);
                        }
                        if (item.TargetMainSize() < 0f)
                        {
                            item.SetViolation(-item.TargetMainSize());
                            item.SetTargetMainSize(0f);
                        }
                    }
                }

                // A zero total freezes everything. A positive total freezes only the min-clamped
                // items, and a negative total freezes only the max-clamped items. With finite
                // violations, each pass therefore freezes at least one unfrozen item.
                float totalViolation = line.Sum(entry => entry.Item2.Violation());
                foreach (Tuple<int, ByteStream> entry in line)
                {
                    ByteStream item = entry.Item2;
                    if (totalViolation == 0f)
                    {
                        item.SetFrozen(true);
                    }
                    else if (totalViolation > 0f && item.Violation() > 0f)
                    {
                        item.SetFrozen(true);
                    }
                    else if (totalViolation < 0f && item.Violation() < 0f)
                    {
                        item.SetFrozen(true);
                    }
                }
            }

            // The resolved target is an outer size, so the content size is found by subtracting
            // padding, borders and non-auto margins. For example, a target of 170 with padding
            // 10+10, borders 1+1 and margin-left 8 gives a width of 140.
            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                if (mainAxis == PositionFlags.Width)
                {
                    item.SetWidth((Dimension)item.TargetMainSize() - item.PaddingLeft() - item.PaddingRight() - item.BorderLeft() - item.BorderRight());
                    if (!item.MarginLeft().IsAuto())
                    {
                        item.SetWidth(item.Width() - item.MarginLeft());
                    }
                    if (!item.MarginRight().IsAuto())
                    {
                        item.SetWidth(item.Width() - item.MarginRight());
                    }
                }
                else
                {
                    item.SetHeight((Dimension)item.TargetMainSize() - item.PaddingTop() - item.PaddingBottom() - item.BorderTop() - item.BorderBottom());
                    if (!item.MarginTop().IsAuto())
                    {
                        item.SetHeight(item.Height() - item.MarginTop());
                    }
                    if (!item.MarginBottom().IsAuto())
                    {
                        item.SetHeight(item.Height() - item.MarginBottom());
                    }
                }
            }
        }

        // Each item is laid out once here to learn its baseline and cross size. The layout runs on
        // an Include copy, or a clone for leaf nodes, and the results are copied back onto the
        // item. Auto vertical margins become zero first.
        List<LineGroup<Tuple<int, ByteStream>>> measuredLines = new List<LineGroup<Tuple<int, ByteStream>>>();
        foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
        {
            LineGroup<Tuple<int, ByteStream>> measuredLine = new LineGroup<Tuple<int, ByteStream>>();
            foreach (Tuple<int, ByteStream> entry in line)
            {
                int key = entry.Item1;
                ByteStream item = entry.Item2;
                if (item.MarginTop().IsAuto())
                {
                    item.SetMarginTop((Dimension)0);
                }
                if (item.MarginBottom().IsAuto())
                {
                    item.SetMarginBottom((Dimension)0);
                }

                ByteStream row;
                if (!(item is LeafNode))
                {
                    row = ((IQuerySession)item).Include(item.Children());
                }
                else
                {
                    row = item.Clone();
                }

                LayoutRunner.ResolveWidth(host, row, container);
                ArrangeResult result = LayoutRunner.LayoutNode(host, row, Dimension.Infinity, null, container, options, nested, floats, topFloats, pendingFloats, new List<Dimension>());
                ByteStream laidOut = result.Node();
                List<Dimension> heights = result.Heights();
                // A missing baseline becomes 0 through GetValueOrDefault.
                float? baseline = NullableResolver.Resolve(laidOut, new ValueKind2[] { ValueKind2.Baseline });
                item.SetBaseline(baseline.GetValueOrDefault());

                // With a vertical cross axis, the item takes the laid-out height, and the heights
                // list returned by the layout is added to its bottom margin. With a horizontal
                // cross axis, the item's width becomes its measured content width.
                if (crossAxis == PositionFlags.Height)
                {
                    item.SetHeight(laidOut.Height());
                    item.SetMarginBottom(item.MarginBottom() + LayoutRunner.SumOf(heights));
                }
                else
                {
                    item.SetWidth((Dimension)TextMeasurer.MeasureContentWidth(host, item, false));
                }
                measuredLine.Add(Tuple.Create(key, item));
            }

            // Only lines that end up holding at least one item are kept in the measured lines.
            if (measuredLine.Count > 0)
            {
                measuredLines.Add(measuredLine);
            }
        }
        lines = measuredLines;

        Dimension crossValue = crossAxis == PositionFlags.Width ? box.Width() : box.Height();
        // A single line in a box with a definite cross size takes that size. Otherwise each line's
        // cross size is the larger of its baseline extent and its largest outer item cross size.
        if (lines.Count == 1 && !crossValue.IsAuto())
        {
            lines[0].SetCrossSize(crossValue);
        }
        else
        {
            foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
            {
                List<ByteStream> baselineItems = new List<ByteStream>();
                List<ByteStream> otherItems = new List<ByteStream>();
                foreach (Tuple<int, ByteStream> entry in line)
                {
                    ByteStream item = entry.Item2;
                    AlignmentMode align = item.Style().AlignSelf();
                    // Only row directions use baseline grouping, and only for items whose
                    // align-self is baseline and whose top and bottom margins are both set. All
                    // other items are measured by their outer size.
                    if (box.Style().FlexDirection() == FlowDirection.Row || box.Style().FlexDirection() == FlowDirection.RowReverse)
                    {
                        if (align == AlignmentMode.Baseline && !item.MarginTop().IsAuto() && !item.MarginBottom().IsAuto())
                        {
                            baselineItems.Add(item);
                            continue;
                        }
                    }
                    otherItems.Add(item);
                }

                Dimension maxAscent = Dimension.Undefined;
                Dimension maxDescent = Dimension.Undefined;
                foreach (ByteStream item in baselineItems)
                {
                    float? baseline = item.Baseline();
                    // The ascent is the baseline minus the item top, and the descent is the outer
                    // height minus that ascent. The baseline extent is the largest ascent plus the
                    // largest descent.
                    Dimension ascent = (Dimension)baseline.GetValueOrDefault() - item.Top();
                    maxAscent = Dimension.Max(maxAscent, ascent);
                    maxDescent = Dimension.Max(maxDescent, item.OuterHeight() - ascent);
                }

                Dimension baselineSize = maxAscent + maxDescent;
                Dimension largest = Dimension.Undefined;
                if (otherItems.Count != 0)
                {
                    largest = Dimension.Zero;
                    foreach (ByteStream item in otherItems)
                    {
                        Dimension outer = default(Dimension);
                        if (crossAxis == PositionFlags.Height)
                        {
                            outer = item.BoxHeight();
                            if (!item.MarginTop().IsAuto())
                            {
                                outer += item.MarginTop();
                            }
                            if (!item.MarginBottom().IsAuto())
                            {
                                outer += item.MarginBottom();
                            }
                        }
                        else
                        {
                            outer = item.BoxWidth();
                            if (!item.MarginLeft().IsAuto())
                            {
                                outer += item.MarginLeft();
                            }
                            if (!item.MarginRight().IsAuto())
                            {
                                outer += item.MarginRight();
                            }
                        }
                        largest = Dimension.Max(outer, largest);
                    }
                }
                line.SetCrossSize(Dimension.Max(baselineSize, largest));
            }
        }

        // A single line is then clamped between the box's cross min and max limits, with an auto
        // min treated as zero and an auto max treated as infinity.
        if (lines.Count == 1)
        {
            LineGroup<Tuple<int, ByteStream>> onlyLine = lines[0];
            Dimension minCross = crossAxis == PositionFlags.Width ? box.MinWidthLimit() : box.MinHeightLimit();
            if (minCross.IsAuto())
            {
                minCross = Dimension.Zero;
            }
            Dimension maxCross = crossAxis == PositionFlags.Width ? box.MaxWidthLimit() : box.MaxHeightLimit();
            if (maxCross.IsAuto())
            {
                maxCross = Dimension.Infinity;
            }
            onlyLine.SetCrossSize(Dimension.Max(minCross, Dimension.Min(onlyLine.CrossSize(), maxCross)));
        }

        // With align-content stretch, any positive gap between the target cross size and the
        // summed line sizes is shared equally among the lines. For example, a target of 300 with
        // lines of 100 and 80 adds 60 to each. A width target is used only for FlexNode boxes.
        if (box.Style().AlignContent() == AlignmentMode.Stretch)
        {
            Dimension target = Dimension.Unset;
            if (crossAxis == PositionFlags.Height && !box.Style().Height().IsAuto())
            {
                target = box.Style().Height();
            }
            else if (crossAxis == PositionFlags.Width && box is FlexNode)
            {
                target = box.Style().Width().IsAuto() ? availableCross : box.Style().Width();
            }

            if (target != Dimension.Unset)
            {
                Dimension extra = target - (Dimension)lines.Select(line => line.CrossSize()).Sum(size => (float)size);
                if (extra > (Dimension)0)
                {
                    foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
                    {
                        line.SetCrossSize(line.CrossSize() + extra / (Dimension)lines.Count);
                    }
                }
            }
        }

        foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
        {
            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                AlignmentMode align = item.Style().AlignSelf();
                if (align == AlignmentMode.Auto)
                {
                    align = box.Style().AlignItems();
                }
                // Stretched items in a box with an auto cross size fill their line when both cross
                // margins are set. For example, a line of 100 with margins 10+10, padding 5+5 and
                // borders 1+1 gives the item 68.
                if (align == AlignmentMode.Stretch)
                {
                    Dimension containerCross = crossAxis == PositionFlags.Width ? box.Width() : box.Height();
                    if (containerCross.IsAuto())
                    {
                        Tuple<Dimension, Dimension> margins = crossAxis == PositionFlags.Height ? Tuple.Create(item.MarginTop(), item.MarginBottom()) : Tuple.Create(item.MarginLeft(), item.MarginRight());
                        if (!margins.Item1.IsAuto() && !margins.Item2.IsAuto())
                        {
                            Dimension stretched = line.CrossSize();
                            if (crossAxis == PositionFlags.Height)
                            {
                                stretched -= item.MarginTop() + item.MarginBottom() + item.PaddingTop() + item.PaddingBottom() + item.BorderTop() + item.BorderBottom();
                            }
                            else
                            {
                                stretched -= item.MarginLeft() + item.MarginRight() + item.PaddingLeft() + item.PaddingRight() + item.BorderLeft() + item.BorderRight();
                            }
                            if (crossAxis == PositionFlags.Width)
                            {
                                item.SetWidth(stretched);
                            }
                            else
                            {
                                item.SetHeight(stretched);
                            }
                        }
                    }
                }
            }
        }

        // Main-axis placement starts at the box's content edge. Justify start and end swap for
        // reverse directions because the line items were already reversed.
        Dimension start = mainAxis == PositionFlags.Width ? box.ContentLeft() : box.ContentTop();
        AlignmentMode justify = box.Style().JustifyContent();
        if (box.Style().FlexDirection() == FlowDirection.ColumnReverse || box.Style().FlexDirection() == FlowDirection.RowReverse)
        {
            if (justify == AlignmentMode.FlexStart)
            {
                justify = AlignmentMode.FlexEnd;
            }
            else if (justify == AlignmentMode.FlexEnd)
            {
                justify = AlignmentMode.FlexStart;
            }
        }

        // Free space on a line is the box's main size minus each item's box size and non-auto
        // margins. It can be negative when the items overflow.
        foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
        {
            Dimension free = default(Dimension);
            Dimension position = start;
            if (mainAxis == PositionFlags.Width)
            {
                free = (Dimension)(float)box.Width();
                foreach (Tuple<int, ByteStream> entry in line)
                {
                    ByteStream item = entry.Item2;
                    free -= item.BoxWidth();
                    if (!item.MarginLeft().IsAuto())
                    {
                        free -= item.MarginLeft();
                    }
                    if (!item.MarginRight().IsAuto())
                    {
                        free -= item.MarginRight();
                    }
                }
            }
            else
            {
                free = box.Height();
                foreach (Tuple<int, ByteStream> entry in line)
                {
                    ByteStream item = entry.Item2;
                    free -= item.BoxHeight();
                    if (!item.MarginTop().IsAuto())
                    {
                        free -= item.MarginTop();
                    }
                    if (!item.MarginBottom().IsAuto())
                    {
                        free -= item.MarginBottom();
                    }
                }
            }

            int autoMargins = 0;
            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                if (mainAxis == PositionFlags.Width)
                {
                    if (item.MarginLeft().IsAuto())
                    {
                        autoMargins++;
                    }
                    if (item.MarginRight().IsAuto())
                    {
                        autoMargins++;
                    }
                }
                else
                {
                    if (item.MarginTop().IsAuto())
                    {
                        autoMargins++;
                    }
                    if (item.MarginBottom().IsAuto())
                    {
                        autoMargins++;
                    }
                }
            }

            // Auto main-axis margins take all the free space, split equally between them, and free
            // space is then set to zero. After that, justify-content has no effect on this line.
            if (autoMargins > 0)
            {
                free /= (Dimension)autoMargins;
                foreach (Tuple<int, ByteStream> entry in line)
                {
                    ByteStream item = entry.Item2;
                    if (mainAxis == PositionFlags.Width)
                    {
                        if (item.MarginLeft().IsAuto())
                        {
                            item.SetMarginLeft(free);
                        }
                        if (item.MarginRight().IsAuto())
                        {
                            item.SetMarginRight(free);
                        }
                    }
                    else
                    {
                        if (item.MarginTop().IsAuto())
                        {
                            item.SetMarginTop(free);
                        }
                        if (item.MarginBottom().IsAuto())
                        {
                            item.SetMarginBottom(free);
                        }
                    }
                }
                free = (Dimension)0;
            }

            // For example, with 300 free and two items, flex-end starts at +300, center at +150,
            // space-around at +75 with a gap of 150, and space-between starts at the edge with a
            // gap of 300. A single item under space-between gets no gap.
            if (justify == AlignmentMode.FlexEnd)
            {
                position += free;
            }
            else if (justify == AlignmentMode.Center)
            {
                position += free / (Dimension)2f;
            }
            else if (justify == AlignmentMode.SpaceAround)
            {
                position += free / (Dimension)line.Count / (Dimension)2f;
            }

            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                if (mainAxis == PositionFlags.Width)
                {
                    item.SetLeft(position);
                    // Justify stretch widens each item by an equal share of the free space, and
                    // only when width is the main axis.
                    if (justify == AlignmentMode.Stretch)
                    {
                        item.SetWidth(item.Width() + free / (Dimension)line.Count);
                    }
                }
                else
                {
                    item.SetTop(position);
                }

                // The position advances by the item's outer size, and the space-around or
                // space-between gap is added after it.
                position += mainAxis == PositionFlags.Width ? item.OuterWidth() : item.OuterHeight();

                if (justify == AlignmentMode.SpaceAround)
                {
                    position += free / (Dimension)line.Count;
                }
                else if (justify == AlignmentMode.SpaceBetween && line.Count > 1)
                {
                    position += free / (Dimension)(line.Count - 1);
                }
            }
        }

        // Lines are placed one after another along the cross axis, starting from the box's content
        // edge.
        Dimension crossPosition = crossAxis == PositionFlags.Height ? box.ContentTop() : box.ContentLeft();
        foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
        {
            line.SetMaxBaseline(0f);
            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                AlignmentMode align = item.Style().AlignSelf();
                if (align == AlignmentMode.Auto)
                {
                    align = box.Style().AlignItems();
                }
                // For baseline alignment in rows, the item baseline is rebased against the line's
                // cross start, and the line keeps the largest such baseline.
                if (align == AlignmentMode.Baseline && mainAxis == PositionFlags.Width)
                {
                    float? baseline = item.Baseline();
                    float offset = (float)crossPosition;
                    item.SetBaseline(baseline.HasValue ? baseline.GetValueOrDefault() - offset : (float?)null);
                    float lineBaseline = line.MaxBaseline();
                    line.SetMaxBaseline(Math.Max(lineBaseline, item.Baseline().Value));
                }
            }

            foreach (Tuple<int, ByteStream> entry in line)
            {
                ByteStream item = entry.Item2;
                Tuple<Dimension, Dimension> margins = crossAxis == PositionFlags.Height ? Tuple.Create(item.MarginTop(), item.MarginBottom()) : Tuple.Create(item.MarginLeft(), item.MarginRight());
                int autoCount = (margins.Item1.IsAuto() ? 1 : 0) + (margins.Item2.IsAuto() ? 1 : 0);
                // When the item has auto cross margins, those margins take the spare cross space
                // in place of alignment. Positive space is split between them. Zero or negative
                // space sets an auto top or left margin to zero and puts the remaining space into
                // the bottom or right margin.
                if (autoCount > 0)
                {
                    Dimension space = line.CrossSize();
                    if (crossAxis == PositionFlags.Height)
                    {
                        space -= item.BoxHeight();
                        if (!item.MarginTop().IsAuto())
                        {
                            space -= item.MarginTop();
                        }
                        if (!item.MarginBottom().IsAuto())
                        {
                            space -= item.MarginBottom();
                        }
                    }
                    else
                    {
                        space -= item.BoxWidth();
                        if (!item.MarginLeft().IsAuto())
                        {
                            space -= item.MarginLeft();
                        }
                        if (!item.MarginRight().IsAuto())
                        {
                            space -= item.MarginRight();
                        }
                    }

                    if (space > (Dimension)0)
                    {
                        space /= (Dimension)autoCount;
                        if (crossAxis == PositionFlags.Height)
                        {
                            if (item.MarginTop().IsAuto())
                            {
                                item.SetMarginTop(space);
                            }
                            if (item.MarginBottom().IsAuto())
                            {
                                item.SetMarginBottom(space);
                            }
                        }
                        else
                        {
                            if (item.MarginLeft().IsAuto())
                            {
                                item.SetMarginLeft(space);
                            }
                            if (item.MarginRight().IsAuto())
                            {
                                item.SetMarginRight(space);
                            }
                        }
                    }
                    else if (crossAxis == PositionFlags.Height)
                    {
                        if (item.MarginTop().IsAuto())
                        {
                            item.SetMarginTop((Dimension)0);
                        }
                        item.SetMarginBottom(space);
                    }
                    else
                    {
                        if (item.MarginLeft().IsAuto())
                        {
                            item.SetMarginLeft((Dimension)0);
                        }
                        item.SetMarginRight(space);
                    }
                }
                else
                {
                    AlignmentMode align = item.Style().AlignSelf();
                    if (align == AlignmentMode.Auto)
                    {
                        align = box.Style().AlignItems();
                    }

                    // Every other item starts at the line's cross start and is offset by its
                    // alignment. For example, in a line of 100 with an item of outer size 40,
                    // flex-end adds 60 and center adds 30.
                    if (crossAxis == PositionFlags.Height)
                    {
                        item.SetTop(crossPosition);
                    }
                    else
                    {
                        item.SetLeft(crossPosition);
                    }

                    if (align == AlignmentMode.FlexEnd)
                    {
                        if (crossAxis == PositionFlags.Height)
                        {
                            item.SetTop(item.Top() + (line.CrossSize() - item.OuterHeight()));
                        }
                        else
                        {
                            item.SetLeft(item.Left() + (line.CrossSize() - item.OuterWidth()));
                        }
                    }
                    else if (align == AlignmentMode.Center)
                    {
                        if (crossAxis == PositionFlags.Height)
                        {
                            item.SetTop(item.Top() + (line.CrossSize() - item.OuterHeight()) / (Dimension)2f);
                        }
                        else
                        {
                            item.SetLeft(item.Left() + (line.CrossSize() - item.OuterWidth()) / (Dimension)2f);
                        }
                    }
                    else if (align == AlignmentMode.Baseline)
                    {
                        // Baseline alignment moves the item down by the line's largest baseline
                        // minus its own, and only on a vertical cross axis.
                        if (crossAxis == PositionFlags.Height)
                        {
                            item.SetTop(item.Top() + (Dimension)(line.MaxBaseline() - item.Baseline().GetValueOrDefault()));
                        }
                    }
                    else if (align == AlignmentMode.Stretch)
                    {
                        // In a box with an auto cross size, stretch subtracts the cross margins,
                        // plus borders and padding for content-box items, from the line size. Only
                        // a width cross axis writes the result, as the item's styled width.
                        Dimension containerCross = crossAxis == PositionFlags.Width ? box.Width() : box.Height();
                        if (containerCross.IsAuto())
                        {
                            Dimension used = default(Dimension);
                            if (crossAxis == PositionFlags.Height)
                            {
                                used = item.MarginTop() + item.MarginBottom();
                            }
                            else
                            {
                                used = item.MarginLeft() + item.MarginRight();
                            }
                            if (item.Style().BoxSizing() == ResizeMode.ContentBox)
                            {
                                if (crossAxis == PositionFlags.Height)
                                {
                                    used += item.BorderTop() + item.BorderBottom() + item.PaddingTop() + item.PaddingBottom();
                                }
                                else
                                {
                                    used += item.BorderLeft() + item.BorderRight() + item.PaddingLeft() + item.PaddingRight();
                                }
                            }
                            if (crossAxis == PositionFlags.Width)
                            {
                                item.Style().SetWidth(line.CrossSize() - used);
                            }
                        }
                    }
                }
            }

            // Each line's cross size moves the start of the next line.
            crossPosition += line.CrossSize();
        }

        // A box with an auto cross size takes the sum of its line cross sizes. A definite cross
        // size with several lines leaves leftover space for align-content to distribute.
        if ((crossAxis == PositionFlags.Width ? box.Width() : box.Height()).IsAuto())
        {
            float totalCross = lines.Select(line => line.CrossSize()).Sum(size => (float)size);
            if (crossAxis == PositionFlags.Width)
            {
                box.SetWidth((Dimension)totalCross);
            }
            else
            {
                box.SetHeight((Dimension)totalCross);
            }
        }
        else if (lines.Count > 1)
        {
            Dimension leftover = (crossAxis == PositionFlags.Width ? box.Width() : box.Height()) - (Dimension)lines.Select(line => line.CrossSize()).Sum(size => (float)size);
            // One of two table strings is chosen by the cross axis. The shift goes to the second
            // Translate argument when the cross axis is height and to the first when it is width.
            string axisName = crossAxis == PositionFlags.Height ? StringTable2.Get(734581648) : StringTable2.Get(734581737);

            // Visible items move by the running shift plus an align-content offset. For example,
            // with 60 left over and 3 lines, space-between gives shifts of 0, 30 and 60.
            // Space-around offsets every line by 10 and adds shifts of 0, 20 and 40.
            if (leftover > (Dimension)0)
            {
                float shift = 0f;
                foreach (LineGroup<Tuple<int, ByteStream>> line in lines)
                {
                    foreach (Tuple<int, ByteStream> entry in line)
                    {
                        ByteStream item = entry.Item2;
                        if (item.IsVisible())
                        {
                            item.Translate(axisName == StringTable2.Get(734581737) ? shift : 0f, axisName == StringTable2.Get(734581648) ? shift : 0f);
                            if (box.Style().AlignContent() == AlignmentMode.FlexEnd)
                            {
                                item.Translate(axisName == StringTable2.Get(734581737) ? (float)leftover : 0f, axisName == StringTable2.Get(734581648) ? (float)leftover : 0f);
                            }
                            else if (box.Style().AlignContent() == AlignmentMode.Center)
                            {
                                item.Translate(axisName == StringTable2.Get(734581737) ? (float)leftover / 2f : 0f, axisName == StringTable2.Get(734581648) ? (float)leftover / 2f : 0f);
                            }
                            else if (box.Style().AlignContent() == AlignmentMode.SpaceAround)
                            {
                                item.Translate(axisName == StringTable2.Get(734581737) ? (float)leftover / lines.Count / 2f : 0f, axisName == StringTable2.Get(734581648) ? (float)leftover / lines.Count / 2f : 0f);
                            }
                        }
                    }

                    if (box.Style().AlignContent() == AlignmentMode.SpaceBetween)
                    {
                        shift += (float)leftover / (lines.Count - 1);
                    }
                    else if (box.Style().AlignContent() == AlignmentMode.SpaceAround)
                    {
                        shift += (float)leftover / lines.Count;
                    }
                }
            }
        }

        // The returned lines hold the items in sorted-index order with their final sizes and
        // positions.
        return lines;
    }
}
