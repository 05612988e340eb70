internal sealed partial class LayoutArranger
{
    public static System.Tuple<IPropertySet, TreeNode7> ArrangeItem(TextLayoutEngine3 engine, IPropertySet item, CssValue limit, TreeNode7 parent, IPropertySet container, bool flag, System.Collections.Generic.List<SpriteDecorator> first, System.Collections.Generic.List<SpriteDecorator> second, System.Collections.Generic.List<SpriteDecorator> third)
    {
        IPropertySet result;
        TreeNode7 breakNode;
        CssValue height;
        // Front and height are read from the container before the item is touched. ApplyBoundsPair
        // receives the container's host as it is, even when it is still inherit. ApplyOffsets
        // receives the height only after it has been resolved below.
        CssValue front = container.Front();
        height = container.Host();
        FilterLengthExtensions.ApplyBoundsPair(item, System.Tuple.Create<CssValue, CssValue>(front, height));
        // An inherited container height is replaced by the container's vertical value minus its
        // gap. For example, a Vertical of 500 and a Gap of 20 give a height of 480.
        if (height.IsInherit())
        {
            height = container.Vertical() - container.Gap();
        }
        FilterLengthExtensions.ApplyOffsets(item, System.Tuple.Create<CssValue, CssValue>(front, height));
        System.Tuple<CssValue, CssValue, CssValue> compoundBounds, inlineBounds;
        // Any of the four tint components that is still inherit becomes 0. The record is then
        // written back through the setter, so later layout code sees concrete numbers.
        ValueRecord3 tint = item.Tint();
        if (tint.Value01.IsInherit())
        {
            tint.Value01 = (CssValue)0;
        }

        if (tint.Value02.IsInherit())
        {
            tint.Value02 = (CssValue)0;
        }

        if (tint.Value03.IsInherit())
        {
            tint.Value03 = (CssValue)0;
        }

        if (tint.Value04.IsInherit())
        {
            tint.Value04 = (CssValue)0;
        }

        item.Tint(tint);
        CssValue savedHost;
        System.Tuple<CssValue, CssValue, CssValue> placement;
        bool isFirst;
        // A non-null clearance moves the item down by the largest overlap with matching items
        // already in the run buffer. This happens before any branch lays the item out.
        System.Nullable<float> clearance = ComputeClearance(engine, item);
        if (clearance.HasValue)
        {
            item.Vertical(item.Vertical() + (CssValue)clearance.Value);
        }

        // breakNode stays null unless one of the layout calls below reports a break. Code after
        // the branches relies on that null to tell a complete item from a split one.
        breakNode = null;
        if (item is BlockNode)
        {
            // The compound and inline branches take their result from the layout call. They then
            // place it at the first two values that GetBounds returns when called with false.
            System.Tuple<IPropertySet, TreeNode7> compound = LayoutArranger2.ArrangeCompound(engine, (BlockNode)item, container, parent, (float)limit, flag, first, third, second);
            result = compound.Item1;
            breakNode = compound.Item2;
            compoundBounds = GetBounds(engine, result, container, false);
            result.Horizontal(compoundBounds.Item1);
            result.Vertical(compoundBounds.Item2);
        }
        else if (item is IPrintable)
        {
            System.Tuple<IPropertySet, TreeNode7> inline = FlowLayout2.LayoutInlineBlock(engine, (IPrintable)item, parent, (float)limit, flag, container, first, second, third);
            result = inline.Item1;
            breakNode = inline.Item2;
            inlineBounds = GetBounds(engine, result, container, false);
            result.Horizontal(inlineBounds.Item1);
            result.Vertical(inlineBounds.Item2);
        }
        else
        {
            // All other items are prepared here. An item whose IsFocused is true is also laid out
            // as a line within the resolved front and height.
            PrepareItem(item, engine, container);
            if (item.IsFocused())
            {
                LineLayout.LayoutLine(engine, (IContentWriter)item, System.Tuple.Create<CssValue, CssValue>(front, height));
            }

            // The host is set to 1 for the GetBounds call unless it is a percentage. Only the
            // vertical placement from that call is kept, and the saved host is put back straight
            // after.
            savedHost = item.Host();
            if (!item.Host().IsPercent())
            {
                item.Host((CssValue)1f);
            }

            placement = GetBounds(engine, item, container);
            item.Vertical(placement.Item2);
            item.Host(savedHost);
            if (item is BlockBox)
            {
                // StartNewRun and FinishRun wrap the child arrangement, so the block's children
                // form their own run. That run is closed with the block's result and the same
                // limit.
                engine.StartNewRun();
                RenderContext3 childContext = LayoutArranger2.ArrangeChildren(engine, (IContentWriter)item, limit, parent, flag, first, second, third);
                result = childContext.Host();
                breakNode = childContext.Context();
                ElementArranger.ArrangeElement(engine, result);
                engine.FinishRun(result, limit);
            }
            else if (item is IDocumentTree2)
            {
                RenderContext3 treeContext = FlowLayoutEngine.LayoutTree(engine, (IDocumentTree2)item, limit, parent, container, false, first, second, third, new System.Collections.Generic.List<CssValue>());
                result = treeContext.Host();
                breakNode = treeContext.Context();
            }
            else if (item is ITableData)
            {
                RenderContext3 tableContext = LayoutEngine2.Create(engine, (IFinalMarker)item, limit, parent, container, false, first, second, third, new System.Collections.Generic.List<CssValue>());
                result = tableContext.Host();
                breakNode = tableContext.Context();
            }
            else
            {
                // An item of none of the known kinds is used as its own result, with no further
                // layout.
                result = item;
            }
        }

        // When a break occurs and the result has a host of 0, nothing of the item fits before the
        // break. The result is dropped so that it is neither positioned nor added to the run
        // buffer.
        if (breakNode != null && (float)result.Host() == 0f)
        {
            result = null;
        }

        // PositionItem runs before the result is added to the run buffer. This way it compares the
        // item with items placed earlier, not with itself.
        if (result != null)
        {
            PositionItem(engine, result, container);
            engine.GetRunBuffer().Add(result);
        }

        // Every break node is marked final, whether or not a result survived.
        if (breakNode != null)
        {
            breakNode.SetIsFinal(true);
            if (result != null && !result.IsOpaque())
            {
                // The host is cut to the space left under the limit, less the difference between
                // Offset and Host. For example, a limit of 800, Vertical 600, Offset 150 and Host
                // 100 give 800 - 600 - 50 = 150.
                result.Host(limit - result.Vertical() - (result.Offset() - result.Host()));
                // The first flag passed to SetFlags is true only when the parent exists and
                // already has children.
                isFirst = parent == null || !parent.HasChildren();
                ((IContentWriter)result).SetFlags(!isFirst, true);
            }
        }

        return System.Tuple.Create<IPropertySet, TreeNode7>(result, breakNode);
    }

    /// <summary>
    /// The run buffer's items are clipped at the item's margin to collect distinct vertical edges,
    /// which are then sorted. Each edge becomes a span, and each pair of neighbouring spans becomes
    /// a gap entry. Fewer than two spans give an empty list, and that list is returned at once.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<System.Tuple<CssValue, CssValue>> ComputeGapSpans(TextLayoutEngine3 engine, IPropertySet item, IPropertySet container)
    {
        LayoutArranger.SpanSplitter splitter = new LayoutArranger.SpanSplitter();
        splitter.Items = engine.GetRunBuffer();
        splitter.Limit = item.Margin();
        // For every buffered item, GetClippedEnds yields its ends below the margin. GroupBy with
        // the identity key, followed by taking each group's first element, removes duplicate edges
        // before the sort. For example, items covering 10..30 and 25..40 with a margin of 20 give
        // 20, 30, 25 and 40, which sort to 20, 25, 30, 40.
        CssValue[] edges = System.Linq.Enumerable.ToArray<CssValue>(System.Linq.Enumerable.Select<System.Linq.IGrouping<CssValue, CssValue>, CssValue>(System.Linq.Enumerable.GroupBy<CssValue, CssValue>(System.Linq.Enumerable.SelectMany<IPropertySet, CssValue>(splitter.Items, new System.Func<IPropertySet, System.Collections.Generic.IEnumerable<CssValue>>(splitter.GetClippedEnds)), LayoutArranger.LayoutSelectors.CachedIdentity ?? (LayoutArranger.LayoutSelectors.CachedIdentity = new System.Func<CssValue, CssValue>(LayoutArranger.LayoutSelectors.Instance.Identity))), LayoutArranger.LayoutSelectors.CachedFirstValue ?? (LayoutArranger.LayoutSelectors.CachedFirstValue = new System.Func<System.Linq.IGrouping<CssValue, CssValue>, CssValue>(LayoutArranger.LayoutSelectors.Instance.GetFirstValue))));
        System.Array.Sort<CssValue>(edges);
        // The horizontal range runs from the container's Delta for the length of its Front.
        // CreateSpan runs eagerly in ToArray on the next line, so these fields are set before any
        // span is built.
        splitter.RangeStart = container.Delta();
        splitter.RangeEnd = splitter.RangeStart + container.Front();
        System.Tuple<CssValue, CssValue>[] spans = System.Linq.Enumerable.ToArray<System.Tuple<CssValue, CssValue>>(System.Linq.Enumerable.Select<CssValue, System.Tuple<CssValue, CssValue>>(edges, new System.Func<CssValue, System.Tuple<CssValue, CssValue>>(splitter.CreateSpan)));
        // Each gap pairs the distance between the first values of two neighbouring spans with the
        // second value of the earlier span.
        System.Collections.Generic.List<System.Tuple<CssValue, CssValue>> gaps = System.Linq.Enumerable.ToList<System.Tuple<CssValue, CssValue>>(System.Linq.Enumerable.Zip<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>>(spans, System.Linq.Enumerable.Skip<System.Tuple<CssValue, CssValue>>(spans, 1), (System.Func<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>>)((System.Tuple<CssValue, CssValue> previous, System.Tuple<CssValue, CssValue> next) => System.Tuple.Create<CssValue, CssValue>(next.Item1 - previous.Item1, previous.Item2))));
        if (gaps.Count == 0)
        {
            return gaps;
        }

        int lastIndex = gaps.Count - 1;
        // The last gap is given an infinite extent, so the final open stretch has no upper bound.
        gaps[lastIndex] = System.Tuple.Create<CssValue, CssValue>(CssValue.PositiveInfinity, gaps[lastIndex].Item2);
        // Tuple equality is structural, so grouping by the pair itself merges identical gaps and
        // keeps the first of each.
        return System.Linq.Enumerable.Select<System.Linq.IGrouping<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>>, System.Tuple<CssValue, CssValue>>(System.Linq.Enumerable.GroupBy<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>>(gaps, LayoutArranger.LayoutSelectors.CachedIdentityPair ?? (LayoutArranger.LayoutSelectors.CachedIdentityPair = new System.Func<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>>(LayoutArranger.LayoutSelectors.Instance.IdentityPair))), LayoutArranger.LayoutSelectors.CachedFirstPair ?? (LayoutArranger.LayoutSelectors.CachedFirstPair = new System.Func<System.Linq.IGrouping<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>>, System.Tuple<CssValue, CssValue>>(LayoutArranger.LayoutSelectors.Instance.GetFirstPair)));
    }

    public static System.Tuple<CssValue, CssValue, CssValue> GetBounds(TextLayoutEngine3 engine, IPropertySet item, IPropertySet container)
    {
        // Both call sites in ArrangeItem's compound and inline branches pass false directly. Every
        // other caller here goes through this overload, which passes true.
        return GetBounds(engine, item, container, true);
    }

    private static void PositionItem(TextLayoutEngine3 engine, IPropertySet item, IPropertySet container)
    {
        CssValue left = default, top = default;
        CssValue lastTop;
        // A new item is first pushed down so that it starts no higher than the top of the item
        // most recently added to the run buffer.
        if (engine.GetRunBuffer().Count != 0)
        {
            lastTop = engine.GetRunBuffer()[engine.GetRunBuffer().Count - 1].Vertical();
            if (item.Vertical() < lastTop)
            {
                item.Translate(0f, (float)(lastTop - item.Vertical()));
            }
        }

        System.Tuple<CssValue, CssValue, CssValue> bounds = GetBounds(engine, item, container);
        CssValue x = bounds.Item1;
        CssValue y = bounds.Item2;
        CssValue available = bounds.Item3;
        left = x;
        top = y;
        // For Cap.Right, the left edge is moved so that the item's weight ends at the far side of
        // the available space. For example, x of 0, available of 300 and weight of 120 give a left
        // of 180.
        if (item.Style().GetCap() == Cap.Right)
        {
            left += available - item.Weight();
        }

        // Translate takes offsets, not positions, so the item's current coordinates are subtracted
        // from the target ones.
        item.Translate((float)(left - item.Horizontal()), (float)(top - item.Vertical()));
    }

    private static System.Nullable<float> ComputeClearance(TextLayoutEngine3 engine, IPropertySet item)
    {
        return ComputeClearance(engine, item, 0f);
    }

    /// <summary>
    /// The item's top, raised by extra, is checked against each buffered item that qualifies.
    /// Another item qualifies when its cap has the same byte value as the item's display mode, or
    /// when the display mode is Both. The result stays null if no qualifying item reaches below
    /// that top.
    /// </summary>
    private static System.Nullable<float> ComputeClearance(TextLayoutEngine3 engine, IPropertySet item, float extra)
    {
        IPropertySet other = default;
        System.Nullable<float> clearance;
        clearance = default(System.Nullable<float>);
        CssValue top = item.Vertical() + (CssValue)extra;
        foreach (IPropertySet candidate in engine.GetRunBuffer())
        {
            other = candidate;
            if ((byte)item.Style().GetDisplayMode() == (byte)other.Style().GetCap() || item.Style().GetDisplayMode() == DisplayMode2.Both)
            {
                // The overlap is the other item's bottom (Vertical plus Velocity2) minus the top,
                // and the largest overlap wins. For example, a top of 50 against an item at 40
                // with Velocity2 of 30 gives 20.
                if (top < other.Vertical() + other.Velocity2())
                {
                    clearance = new System.Nullable<float>(System.Math.Max(clearance.GetValueOrDefault(), (float)(other.Vertical() + other.Velocity2() - top)));
                }
            }
        }

        return clearance;
    }

    private static IPropertySet ResolveFront(IPropertySet item, TextLayoutEngine3 engine, IPropertySet container)
    {
        return ResolveFront(item, engine, container, false);
    }

    private static IPropertySet ResolveFront(IPropertySet item, TextLayoutEngine3 engine, IPropertySet container, bool flag)
    {
        // Only an inherited front is replaced, by the clamped content size for the container's
        // front. The same item instance is returned after being changed in place.
        if (item.Front().IsInherit())
        {
            item.Front((CssValue)LayoutCalculator.ClampContentSize(engine, item, (float)container.Front()));
        }

        return item;
    }

    private sealed class RangeOverlapFilter
    {
        public CssValue Start;
        public CssValue Length;
        public System.Func<IPropertySet, bool> Predicate;

        internal bool OverlapsRange(IPropertySet item)
        {
            CssValue top = item.Vertical();
            CssValue height = item.Velocity2();
            // The three cases are: the range start lies strictly inside the item, the range end
            // lies strictly inside it, or the item fits wholly within the range. For example, an
            // item at 10 with height 20 against a range of 10 and length 20 matches only by the
            // third case.
            return (top < Start && Start < top + height) || (top < Start + Length && Start + Length < top + height) || (top >= Start && top + height <= Start + Length);
        }
    }

    private sealed partial class SpanSplitter
    {
        /// <summary>
        /// Limit is the vertical cutoff for GetClippedEnds. RangeStart and RangeEnd are assigned by
        /// ComputeGapSpans only after the edges have been collected.
        /// </summary>
        public CssValue Limit;
        public System.Collections.Generic.List<IPropertySet> Items;
        public CssValue RangeStart;
        public CssValue RangeEnd;

        internal System.Collections.Generic.IEnumerable<CssValue> GetClippedEnds(IPropertySet item)
        {
            CssValue top = item.Vertical();
            CssValue bottom = top + (CssValue)(float)item.Velocity2();
            // An item that ends at or above the limit contributes no edges. One that starts above
            // the limit is clipped so that its first edge is the limit itself.
            if (bottom <= Limit)
            {
                return new CssValue[0];
            }

            return (top < Limit) ? new CssValue[] { Limit, bottom } : new CssValue[] { top, bottom };
        }
    }

    [System.Serializable]
    private sealed class LayoutSelectors
    {
        /// <summary>
        /// Each Cached delegate is created from Instance on its first use at a call site with ??,
        /// and is reused after that. The methods read only their arguments.
        /// </summary>
        public static readonly LayoutArranger.LayoutSelectors Instance = new LayoutArranger.LayoutSelectors();
        public static System.Func<CssValue, CssValue> CachedIdentity;
        public static System.Func<System.Linq.IGrouping<CssValue, CssValue>, CssValue> CachedFirstValue;
        public static System.Func<IPropertySet, bool> CachedIsFirstKindPredicate;
        public static System.Func<IPropertySet, CssValue> CachedStartSelector;
        public static System.Func<IPropertySet, bool> CachedIsSecondKindPredicate;
        public static System.Func<IPropertySet, CssValue> CachedEndSelector;
        public static System.Func<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>> CachedPairCombiner;
        public static System.Func<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>> CachedIdentityPair;
        public static System.Func<System.Linq.IGrouping<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>>, System.Tuple<CssValue, CssValue>> CachedFirstPair;
        public static System.Func<IPropertySet, bool> CachedHasNonZeroWidthPredicate;
        public static System.Func<IPropertySet, bool> CachedIsKindOnePredicate;
        public static System.Func<IPropertySet, CssValue> CachedStartSelectorAlt;
        public static System.Func<IPropertySet, bool> CachedIsKindTwoPredicate;
        public static System.Func<IPropertySet, CssValue> CachedOtherEndSelector;
        public static System.Func<IPropertySet, CssValue> CachedEndSelectorAlt;

        internal CssValue Identity(CssValue value)
        {
            CssValue current = value;
            return current;
        }

        internal CssValue GetFirstValue(System.Linq.IGrouping<CssValue, CssValue> group)
        {
            System.Linq.IGrouping<CssValue, CssValue> current = group;
            return System.Linq.Enumerable.First<CssValue>(current);
        }

        internal bool IsFirstKind(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Style().GetCap() == Cap.Left;
        }

        /// <summary>
        /// This returns the item's horizontal end, its Horizontal plus its Weight.
        /// </summary>
        internal CssValue GetOtherEnd(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Horizontal() + item.Weight();
        }

        internal bool IsSecondKind(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Style().GetCap() == Cap.Right;
        }

        internal CssValue GetPosition(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Horizontal();
        }

        internal System.Tuple<CssValue, CssValue> IdentityPair(System.Tuple<CssValue, CssValue> pair)
        {
            System.Tuple<CssValue, CssValue> current = pair;
            return current;
        }

        internal System.Tuple<CssValue, CssValue> GetFirstPair(System.Linq.IGrouping<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>> group)
        {
            System.Linq.IGrouping<System.Tuple<CssValue, CssValue>, System.Tuple<CssValue, CssValue>> current = group;
            return System.Linq.Enumerable.First<System.Tuple<CssValue, CssValue>>(current);
        }

        /// <summary>
        /// This tests Velocity2, the same value used as vertical extent elsewhere in this class.
        /// </summary>
        internal bool HasNonZeroWidth(IPropertySet item)
        {
            IPropertySet current = item;
            return !((float)current.Velocity2() == 0f);
        }

        internal bool IsKindOneChecked(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Style().GetCap() == Cap.Left;
        }

        internal CssValue GetOtherEndChecked(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Horizontal() + item.Weight();
        }

        internal bool IsSecondKindChecked(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Style().GetCap() == Cap.Right;
        }

        internal CssValue GetStart(IPropertySet item)
        {
            IPropertySet current = item;
            return current.Horizontal();
        }

        internal CssValue GetEnd(IPropertySet item)
        {
            IPropertySet current = item;
            // This returns the item's bottom, its Vertical plus its Velocity2.
            return current.Vertical() + item.Velocity2();
        }
    }

    private sealed class ThresholdFilter
    {
        public CssValue Threshold;

        internal bool OverlapsPastLimit(IPropertySet item)
        {
            IPropertySet current = item;
            // This is true only for an item that starts at or above the threshold and ends
            // strictly past it. For example, with a top of 10 and Velocity2 of 20, a threshold of
            // 10 matches but a threshold of 30 does not.
            return current.Vertical() <= Threshold && item.Vertical() + item.Velocity2() > Threshold;
        }
    }
}
internal sealed class IndexedElement : Pair6
{
    private int index;
    /// <summary>
    /// The base arguments are fixed for every instance. Only the index varies.
    /// </summary>
    public IndexedElement(int index) : base(1, 4)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }
}
internal sealed class ImageMarkupWriter
{
    /// <summary>
    /// The whole output is built in the constructor, and ToString only returns the builder's text.
    /// </summary>
    private System.Text.StringBuilder builder;
    public ImageMarkupWriter(System.Drawing.PointF position, System.Drawing.SizeF size, byte[] data, CropMargins crop)
    {
        // Image.FromStream needs its stream to stay open while the image is in use, so the memory
        // stream is closed only after the image has been written.
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data))
        using (System.Drawing.Image image = System.Drawing.Image.FromStream((System.IO.Stream)stream))
        {
            builder = new System.Text.StringBuilder();
            // The header has to be written before the image bytes, and the two closing strings
            // after them, for the pieces to appear in that order in the output.
            WriteHeader(image, crop, size, position);
            WriteImageData(image);
            builder.Append(StringDecoder2.GetString(1580497413));
            builder.Append(StringDecoder2.GetString(1580497439));
        }
    }

    private void WriteHeader(System.Drawing.Image image, CropMargins crop, System.Drawing.SizeF size, System.Drawing.PointF position)
    {
        // The pixel size is divided by the DPI, scaled by 2540 and rounded. For example, 96 pixels
        // at a DpiX of 96 give 2540.
        int width = (int)System.Math.Round((double)(image.Width / TwipsConverter.DpiX * 2540f));
        int height = (int)System.Math.Round((double)(image.Height / TwipsConverter.DpiY * 2540f));
        System.Drawing.RectangleF cropRect;
        System.Drawing.SizeF twipsSize = TwipsConverter.ToTwips(size);
        System.Drawing.PointF twipsPosition = TwipsConverter.ToTwips(position);
        // Six values are formatted in order: position X and Y, the scaled pixel width and height,
        // then the size width and height converted to twips.
        builder.AppendFormat(StringDecoder2.GetString(1580497427), new object[] { twipsPosition.X, twipsPosition.Y, width, height, twipsSize.Width, twipsSize.Height });
        // The crop block is appended only when crop is not null. It writes the converted
        // rectangle's top, bottom, left and right, in that order.
        if (crop != null)
        {
            cropRect = default(System.Drawing.RectangleF);
            crop.ApplyToRectangleF(cropRect);
            System.Drawing.RectangleF twipsCrop = TwipsConverter.ToTwips(cropRect);
            builder.AppendFormat(StringDecoder2.GetString(1580497659), new object[] { twipsCrop.Top, twipsCrop.Bottom, twipsCrop.Left, twipsCrop.Right });
        }

        // The space follows the header and any crop block, before the image bytes.
        builder.Append(' ');
    }

    private void WriteImageData(System.Drawing.Image image)
    {
        byte[] bytes = TwipsConverter.ToBmpBytes(image);
        for (int index = 0; index < bytes.Length; index++)
        {
            // Each byte of the converted image is formatted on its own through the same format
            // string and appended in order.
            builder.Append(string.Format(StringDecoder2.GetString(1580497568), (object)bytes[index]));
        }
    }

    public override string ToString()
    {
        return builder.ToString();
    }
}
internal sealed class TaggedNode : ReferenceBase
{
    private readonly int tag;
    public TaggedNode(int tag)
    {
        this.tag = tag;
    }

    public int GetTag()
    {
        return tag;
    }

    internal override string Resolve(ResourceRegistry4 registry)
    {
        // The resolved text is a fixed prefix followed by the tag's decimal digits.
        return StringDecoder2.GetString(1581240684) + tag.ToString();
    }
}
