/*
 * Positions layout boxes inside a parent area and splits them across pages. ArrangeHorizontal and
 * ArrangeVertical use IsInherit to find which of a box's position and extent values are unset,
 * fill the unset margins in the Tint margin record, and return a far-edge flag with the resolved
 * coordinate. ArrangeItem and ArrangeAtOffset take a SpriteDecorator's pending target, build (page
 * index, box) pairs with BuildPageList or SplitIntoPages, and hand them back through
 * AssignTargets. SplitIntoPages uses FilterVisible to cut a box tree down to one page's rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed partial class LayoutEngine
{
    /// <summary>
    /// Returns (alignRight, x). parentData.Item4 is the available extent, and currentX
    /// (parentData.Item2 minus the box's Offset) is added to each computed x. verticalMargin is the
    /// sum of Ratio, Step, Skew and Origin. Start, Padding and Host (marginLeft, marginLR,
    /// marginRight) decide the case. Mass and Depth (paddingRight, paddingLeft) decide whether Tint
    /// slot Value03 or Value04 is filled.
    /// </summary>
    public static Tuple<bool, float> ArrangeHorizontal(IPropertySet objectBox, TextLayoutEngine3 location, Tuple<CssValue, CssValue, CssValue, CssValue, IPropertySet> parentData, bool check)
    {
        float x;
        CssValue paddingRight = objectBox.Mass();
        CssValue paddingLeft = objectBox.Depth();
        CssValue paddingBottom = objectBox.Ratio();
        CssValue paddingTop = objectBox.Step();
        CssValue marginBottom = objectBox.Skew();
        CssValue marginTop = objectBox.Origin();
        CssValue marginRight = objectBox.Host();
        CssValue marginLeft = objectBox.Start();
        CssValue marginLR = objectBox.Padding();
        var parentWidth = parentData.Item2;
        var parentX = parentData.Item4;
        CssValue verticalMargin = paddingBottom + paddingTop + marginBottom + marginTop;
        x = 0;
        bool alignRight = false;
        var currentX = parentWidth - objectBox.Offset();

        // All three are unset: the unset Tint slots are zeroed and the result is (false, 0).
        if (marginLeft.IsInherit())
        {
            if (marginLR.IsInherit() && marginRight.IsInherit())
            {
                var margins = objectBox.Tint();
                if (paddingRight.IsInherit())
                margins.Value03 = 0;
                if (paddingLeft.IsInherit())
                    margins.Value04 = 0;
                objectBox.Tint(margins);
                return new Tuple<bool, float>(alignRight, x);
            }
        }
        // All three are set: the box starts at marginLeft, and the leftover rem goes to the unset
        // slots. Example: parentX 100, marginLeft 10, marginLR 50, marginRight 20 and
        // verticalMargin 0 give rem 20, which becomes 10 in each slot when both slots are unset.
        if (!marginLeft.IsInherit() && !marginLR.IsInherit() && !marginRight.IsInherit())
        {
            x = (float)(marginLeft + currentX);
            CssValue rem = parentX - (marginLeft + marginLR + verticalMargin + marginRight);
            var margins = objectBox.Tint();
            if (paddingRight.IsInherit() && paddingLeft.IsInherit())
            {
                var space = (float)rem / 2f;
                margins.Value03 = (CssValue)space;
                margins.Value04 = (CssValue)space;
            }
            else if (paddingRight.IsInherit())
            {
                // When only Value03 is unset, it takes rem minus paddingLeft. The else branch sets
                // Value04 to rem minus paddingRight whenever paddingRight is set.
                margins.Value03 = rem - paddingLeft;
            }
            else
            {
                margins.Value04 = rem - paddingRight;
            }
            objectBox.Tint(margins);
            return new Tuple<bool, float>(alignRight, x);
        }
        {
            // Mixed case, where some of the three are set and some unset. Unset slots are zeroed
            // first, and fixedValue re-reads Mass and Depth after that Tint write instead of using
            // the values captured on entry.
            var tmpMargins = objectBox.Tint();
            if (paddingRight.IsInherit()) tmpMargins.Value03 = 0;
            if (paddingLeft.IsInherit()) tmpMargins.Value04 = 0;
            objectBox.Tint(tmpMargins);

            CssValue fixedValue = verticalMargin + objectBox.Mass() + objectBox.Depth();

            // marginLeft and marginRight are unset: the box is placed from the far edge and
            // alignRight is reported. Example: parentX 200, marginLR 50, fixedValue 10 and
            // currentX 0 give x 140.
            if (marginLeft.IsInherit() && marginRight.IsInherit())
            {
                x = (float)(parentX - marginLR - fixedValue + currentX);
                alignRight = true;
            }
            else if (!marginLeft.IsInherit() || !marginLR.IsInherit())
            {
                // When only marginLeft is set, x comes from marginLeft alone. If marginLeft and
                // marginLR are unset but marginRight is set, none of these branches runs and x
                // stays 0.
                if (marginRight.IsInherit() && marginLR.IsInherit())
                {
                    x = (float)(marginLeft + currentX);
                }
                else if (marginLeft.IsInherit())
                {
                    // Only marginLeft is unset: x is measured back from the far edge past
                    // marginRight, marginLR and fixedValue.
                    x = (float)(parentX + currentX - marginLR - fixedValue - marginRight);
                }
                else if (marginRight.IsInherit())
                {
                    // Only marginRight is unset: the extent left after marginLR, marginLeft and
                    // fixedValue is written through Host, and x starts at marginLeft.
                    objectBox.Host(parentX - marginLR - marginLeft - fixedValue);
                    x = (float)(marginLeft + currentX);
                }
                else if (marginLR.IsInherit())
                {
                    x = (float)(marginLeft + currentX);
                }
            }
        }
        return new Tuple<bool, float>(alignRight, x);
    }

    /// <summary>
    /// Vertical counterpart of ArrangeHorizontal, returning (alignBottom, y). y is offset by
    /// currentY (parentData.Item1 minus Horizontal), and parentHeight comes from parentData.Item3.
    /// Center, Weight2 and Front (paddingLeft, marginBottom, paddingRight) decide the case, and
    /// Acceleration and Friction map to Tint slots Value01 and Value02. Front is also written as
    /// the resolved extent. A negative leftover, and the case with no unset margin, are settled by
    /// parentData.Item5's writing mode.
    /// </summary>
    public static Tuple<bool, float> ArrangeVertical(IPropertySet objectBox, TextLayoutEngine3 location, Tuple<CssValue, CssValue, CssValue, CssValue, IPropertySet> parentData, FloatPair4 page)
    {
        CssValue paddingTop = objectBox.Acceleration();
        CssValue paddingBottom = objectBox.Friction();
        CssValue paddingRight;
        CssValue paddingLeft;
        bool alignBottom;
        float y;
        CssValue marginRight = objectBox.Span();
        CssValue marginLeft = objectBox.Cursor();
        CssValue marginRL = objectBox.Size();
        CssValue marginTop = objectBox.Trailing();
        paddingRight = objectBox.Front();
        paddingLeft = objectBox.Center();
        CssValue marginBottom = objectBox.Weight2();
        var parent = parentData.Item1;
        CssValue parentHeight = parentData.Item3;
        CssValue verticalMargin = marginRight + marginLeft + marginRL + marginTop;
        y = 0;
        alignBottom = false;
        var currentY = parent - objectBox.Horizontal();
        // All three are unset, so the extent is derived from content. ILayoutState boxes use
        // FlowLayout2.ApplyLayout; other boxes use ClampContentSize on the parent height less
        // verticalMargin and both margins. y stays 0.
        if (paddingLeft.IsInherit() && marginBottom.IsInherit() && paddingRight.IsInherit())
        {
            var margins = objectBox.Tint();
            if (paddingTop.IsInherit()) margins.Value01 = 0;
            if (paddingBottom.IsInherit()) margins.Value02 = 0;
            objectBox.Tint(margins);
            if (objectBox is ILayoutState)
            {
                FlowLayout2.ApplyLayout(objectBox, location.GetSpacing(), parentData.Item5);
            }
            else
            {
                objectBox.Front((CssValue)LayoutCalculator.ClampContentSize(location, objectBox, (float)(parentHeight - (verticalMargin + objectBox.Acceleration() + objectBox.Friction()))));
            }
            return new Tuple<bool, float>(alignBottom, y);
        }
        if (!paddingLeft.IsInherit() && !marginBottom.IsInherit() && !paddingRight.IsInherit())
        {
            y = (float)(paddingLeft + currentY);
            CssValue rem = parentHeight - (marginBottom + paddingLeft + verticalMargin + paddingRight);
            if (paddingTop.IsInherit() && paddingBottom.IsInherit())
            {
                var margins = objectBox.Tint();
                // With both margins unset, a non-negative rem is split equally. A negative rem
                // goes wholly to Value02 under HorizontalTb and to Value01 otherwise. Example:
                // parentHeight 100 against a total of 120 gives rem -20, so HorizontalTb sets
                // Value01 to 0 and Value02 to -20.
                if (rem >= 0)
                {
                    var space = (float)rem / 2f;
                    margins.Value01 = (CssValue)space;
                    margins.Value02 = (CssValue)space;
                }
                else
                {
                    if (parentData.Item5.Style().GetWritingMode() == WritingMode.HorizontalTb)
                    {
                        margins.Value01 = 0;
                        margins.Value02 = rem;
                    }
                    else
                    {
                        margins.Value01 = rem;
                        margins.Value02 = 0;
                    }
                }
                objectBox.Tint(margins);
            }
            else if (paddingTop.IsInherit())
            {
                objectBox.Acceleration(rem - paddingBottom);
            }
            else if (paddingBottom.IsInherit())
            {
                objectBox.Friction(rem - paddingTop);
            }
            else
            {
                // No margin is unset: HorizontalTb recomputes Friction, and any other writing mode
                // recomputes Acceleration.
                if (parentData.Item5.Style().GetWritingMode() == WritingMode.HorizontalTb)
                     objectBox.Friction(rem - paddingTop);
                else
                    objectBox.Acceleration(rem - paddingBottom);
            }
            return new Tuple<bool, float>(alignBottom, y);
        }
        {
            var tmpMargins = objectBox.Tint();
            if (paddingTop.IsInherit()) tmpMargins.Value01 = 0;
            if (paddingBottom.IsInherit()) tmpMargins.Value02 = 0;
            objectBox.Tint(tmpMargins);

            // Acceleration and Friction are re-read here after the Tint write.
            var verMarginSize = verticalMargin + objectBox.Acceleration() + objectBox.Friction();

            // Center and Front are unset: the extent is derived from content first. Then y is
            // measured back from the far edge past marginBottom and verMarginSize, and alignBottom
            // is reported.
            if (paddingLeft.IsInherit() && paddingRight.IsInherit())
            {
                if (objectBox is ILayoutState)
                {
                    FlowLayout2.ApplyLayout(objectBox, location.GetSpacing(), parentData.Item5);
                }
                else
                {
                    objectBox.Front((CssValue)LayoutCalculator.ClampContentSize(location, objectBox, (float)(parentHeight - verMarginSize - marginBottom)));
                }
                y = (float)(parentHeight - marginBottom - verMarginSize + currentY);
                alignBottom = true;
            }
            else if (!paddingLeft.IsInherit() || !marginBottom.IsInherit())
            {
                // Only Center is set: the content-derived extent gets the height left after
                // verMarginSize and Center's value, and y starts at Center's value.
                if (paddingRight.IsInherit() && marginBottom.IsInherit())
                {
                    if (objectBox is ILayoutState)
                    {
                        FlowLayout2.ApplyLayout(objectBox, location.GetSpacing(), parentData.Item5);
                    }
                    else
                    {
                        objectBox.Front((CssValue)LayoutCalculator.ClampContentSize(location, objectBox, (float)(parentHeight - verMarginSize - paddingLeft)));
                    }
                    y = (float)(paddingLeft + currentY);
                }
                else if (paddingLeft.IsInherit())
                {
                    // Only Center is unset: y is measured back from the far edge past Front,
                    // Weight2 and verMarginSize.
                    y = (float)(parentHeight + currentY - marginBottom - verMarginSize - paddingRight);
                }
                else if (paddingRight.IsInherit())
                {
                    // Only Front is unset: the remaining height is written through Front, and y
                    // starts at Center's value.
                    objectBox.Front(parentHeight - marginBottom - paddingLeft - verMarginSize);
                    y = (float)(paddingLeft + currentY);
                }
                else if (marginBottom.IsInherit())
                {
                    y = (float)(paddingLeft + currentY);
                }
            }
        }
        return new Tuple<bool, float>(alignBottom, y);
    }

    /// <summary>
    /// Non-initial arrangement, with isInitial passed as false.
    /// </summary>
    public static void ArrangeItem(TextLayoutEngine3 location, int lastPage, bool vertical, SpriteDecorator container, IPropertySet parent)
    {
        ArrangeItem(location, lastPage, vertical, container, parent, false);
    }

    /// <summary>
    /// When the container has a secondary target, that target replaces parent. Unless isInitial is
    /// set, offset becomes GetGlyphWidth(lastPage - 1). If the pending target has Fixed display,
    /// the container is also queued in the location's pending breaks before the page list is
    /// assigned.
    /// </summary>
    public static void ArrangeItem(TextLayoutEngine3 location, int lastPage, bool vertical, SpriteDecorator container, IPropertySet parent, bool isInitial)
    {
        var parentContainer = container.ApplyPendingTarget();
        float offset = 0;
        if (container.GetSecondaryTarget() != null)
        {
            parent = container.GetSecondaryTarget();
            if (!isInitial)
            {
                offset = location.GetGlyphWidth(lastPage - 1);
            }
        }
        if (parentContainer.Style().GetDisplay() == DisplayKind.Fixed)
        {
            location.GetPendingBreaks().Add(container);
        }
        container.AssignTargets(BuildPageList(location, lastPage, vertical, parentContainer, parent, offset, isInitial));
    }

    /// <summary>
    /// Splits the container's pending target across pages starting at offset, with offsetFunction
    /// giving each later page's shift, and assigns the resulting pairs back to the container.
    /// </summary>
    public static void ArrangeAtOffset(float offset, TextLayoutEngine3 location, SpriteDecorator container, Func<IPageList, float> offsetFunction)
    {
        var parent = container.ApplyPendingTarget();
        var pages = SplitIntoPages(offset, location, parent, offsetFunction);
        container.AssignTargets(pages);
    }

    /// <summary>
    /// Returns the part of boxToCheck that overlaps rect, or null when none does. SpriteDecorator
    /// boxes are kept whole only when check is true. IContentWriter boxes are rebuilt through Open
    /// from their filtered children, and are kept even with no visible child when their own band
    /// overlaps. Any other overlapping box is returned through Next.
    /// </summary>
    public static IPropertySet FilterVisible(IPropertySet boxToCheck, RectangleF rect, bool check)
    {
        if (boxToCheck is SpriteDecorator)
        {
            return check ? boxToCheck : null;
        }
        var result = new ElementNode5.ChildList();
        var text = boxToCheck as IContentWriter;
        // The band starts at Offset with infinite width, and its height is Host for CommentWrapper
        // and Length otherwise. For any rect of positive width at x 0, only the vertical overlap
        // matters.
        bool isIntersect = rect.IntersectsWith(new Func<System.Drawing.RectangleF>(() => boxToCheck is CommentWrapper ? new RectangleF(0, (float)boxToCheck.Offset(), float.PositiveInfinity, (float)boxToCheck.Host()) : new RectangleF(0, (float)boxToCheck.Offset(), float.PositiveInfinity, (float)boxToCheck.Length()))());
        if (text != null)
        {
            foreach (var item in text.Extent())
            {
                var item1 = FilterVisible(item, rect, check);
                if (item1 != null)
                {
                    result.Add(item1);
                }
            }
            if (result.Count == 0 && !isIntersect)
                return null;
            return text.Open(result);
        }
        return isIntersect ? boxToCheck.Next() : null;
    }

    /// <summary>
    /// Returns (page index, box) pairs. FindGlyphAt finds the page under offset plus source's
    /// Offset, and source's Vertical is set to that position minus GetGlyphWidth(startPage - 1). If
    /// source's bottom (Offset plus Velocity2) fits within that page's Host, source itself is the
    /// single entry.
    /// </summary>
    public static List<Tuple<int, IPropertySet>> SplitIntoPages(float offset, TextLayoutEngine3 location, IPropertySet source, Func<IPageList, float> offsetFunction)
    {
        int startPage;
        IPageList currentPage;
        float startHeight;
        var result = new List<Tuple<int, IPropertySet>>();
        float newLocation = offset + (float)source.Offset();
        Tuple<int, IPageList> item = location.FindGlyphAt(newLocation);
        startPage = item.Item1;
        currentPage = item.Item2;
        var currentOffset = location.GetGlyphWidth(startPage - 1);
        source.Vertical((CssValue)(newLocation - currentOffset));
        var position = source.Offset() + source.Velocity2();
        // A bottom past the page's end starts the slicing loop. startHeight then accumulates page
        // heights, and the loop runs until the bottom is below startHeight or HasGlyphs reports
        // true.
        if (position > (CssValue)currentOffset + currentPage.Host())
        {
            startHeight = currentOffset;
            bool reuseLastPage;
            do
            {
                // check stays true until the first non-null slice is added, because a null slice
                // advances startHeight and currentOffset by the same page height. That first slice
                // keeps SpriteDecorator boxes and is not moved. Each later slice is shifted by
                // offsetFunction's value and bounded to the page, and a null later slice ends the
                // loop.
                bool check = startHeight.Equals(currentOffset);
                var copySource = FilterVisible(source, new RectangleF(0, currentOffset, (float)currentPage.Front(), location.MeasureAdvance((float)currentPage.Host())), check);
                if (!check)
                {
                    if (copySource == null)
                        break;
                    var newOffset = currentOffset - startHeight + offsetFunction(currentPage);
                    copySource.Translate(0, newOffset, true, true);
                    copySource.Bounds(new RectangleF(0, newOffset, (float)currentPage.Front(), (float)currentPage.Host()));

                }
                if (copySource != null)
                {
                    result.Add(Tuple.Create(startPage, copySource));
                }
                // When HasGlyphs is true, the page index is not advanced and the loop stops after
                // this pass.
                reuseLastPage = location.HasGlyphs();
                if (!reuseLastPage)
                {
                    startPage++;
                }
                currentPage = location.GetGlyph(startPage);
                startHeight += (float)currentPage.Host();
                if (copySource == null)
                {
                    // An empty slice lowers source's vertical value by the next page's height and
                    // advances currentOffset by the same amount.
                    source.Vertical(source.Offset() - currentPage.Host());
                    currentOffset += (float)currentPage.Host();
                }
            } while (!(position < (CssValue)startHeight || reuseLastPage));
        }
        else
        {
            result.Add(Tuple.Create(startPage, source));
        }
        return result;
    }

    /// <summary>
    /// Convenience overload with offset 0 and isInitial false.
    /// </summary>
    public static List<Tuple<int, IPropertySet>> BuildPageList(TextLayoutEngine3 location, int lastPage, bool vertical, IPropertySet container, IPropertySet parent)
    {
        return BuildPageList(location, lastPage, vertical, container, parent, 0, false);
    }
    public static List<Tuple<int, IPropertySet>> BuildPageList(TextLayoutEngine3 location, int lastPage, bool vertical, IPropertySet container, IPropertySet parent, float offset)
    {
        return BuildPageList(location, lastPage, vertical, container, parent, offset, false);
    }

    /// <summary>
    /// Holds an element and its placement context so that MeasureItemSize can compute a page's item
    /// offset through ComputeItemOffset. A null Resolver passes null as the last argument.
    /// </summary>
    private sealed class ItemSizeResolver
    {
        public SpriteDecorator Element;

        public LayoutContext Context;

        internal float MeasureItemSize(IPageList o)
        {
            return LayoutEngine.ComputeItemOffset(this.Context.Context.Owner, this.Element.GetPrimaryTarget(), this.Context.Context.Layout, this.Context.Context.Target, o, this.Context.Resolver?.Build(this.Context.Context.Owner, this.Element.GetPrimaryTarget(), new int[0]));
        }
    }

    /// <summary>
    /// Matches decorators whose primary target is the same reference as Target, since == on an
    /// interface type compares references.
    /// </summary>
    private sealed class SameNodeMatcher
    {
        public IPropertySet Target;

        internal bool IsSameNode(SpriteDecorator x)
        {
            return x.GetPrimaryTarget() == this.Target;
        }
    }

    private sealed class PlacementContext
    {
        public IPropertySet Owner;

        public TextLayoutEngine3 Layout;

        public IPropertySet Parent;

        public bool IsReversed;

        public List<SpriteDecorator> PreviousItems;

        public List<SpriteDecorator> NextItems;

        public IPropertySet Target;

        /// <summary>
        /// Dispatches on Owner's runtime type in the order Element8, BlockNode, IDocumentTree2. Any
        /// other Owner is cast to IFinalMarker, which throws InvalidCastException if it does not
        /// implement it. Except for BlockNode, the arranger's result is returned as its Host and
        /// Context pair.
        /// </summary>
        internal Tuple<IPropertySet, TreeNode7> CreateLayoutResult(float a, TreeNode7 b, FloatPair4 c, List<SpriteDecorator> d)
        {
            RenderContext3 result;
            if (Owner is Element8)
            {
                result = LayoutArranger2.ArrangeChildren(Layout, (IContentWriter)Owner, (CssValue)a, b, true, PreviousItems, d, NextItems);
                return Tuple.Create(result.Host(), result.Context());
            }
            if (Owner is BlockNode)
            {
                return LayoutArranger2.ArrangeCompound(Layout, (BlockNode)Owner, Parent, b, a, IsReversed, PreviousItems, d, NextItems);
            }
            if (Owner is IDocumentTree2)
            {
                result = FlowLayoutEngine.Arrange(Layout, (IDocumentTree2)Owner, (CssValue)a, b, Parent, true, PreviousItems, d, NextItems, new List<CssValue>());
                return Tuple.Create(result.Host(), result.Context());
            }
            result = LayoutEngine2.Create(Layout, (IFinalMarker)Owner, (CssValue)a, b, Parent, true, PreviousItems, d, NextItems, new List<CssValue>());
            return Tuple.Create(result.Host(), result.Context());
        }
    }

    /// <summary>
    /// One shared instance whose methods match the static delegate fields.
    /// </summary>
    [Serializable]
    private sealed class SelectorCache
    {
        public static readonly SelectorCache Instance = new SelectorCache();

        public static Func<SpriteDecorator, float> LengthSelector;

        public static Func<TreeNode7, bool> HasContentPredicate;

        public static Func<TreeNode7, IEnumerable<TreeNode7>> ChildrenSelector;

        public static Func<TreeNode7, bool> IsEmptyPredicate;

        public static Func<IPropertySet, IEnumerable<IPropertySet>> ChildrenOfNode;

        public static Func<IPropertySet, bool> IsItemPredicate;

        public static Func<Tuple<int, IPropertySet>, int> GetItemIndex;

        public static Func<IPropertySet, IEnumerable<int>> IndexSelector;

        internal float GetLength(SpriteDecorator item)
        {
            return (float)item.Offset();
        }

        internal bool IsNotNull(TreeNode7 item)
        {
            return item != null;
        }

        internal IEnumerable<TreeNode7> GetChildren(TreeNode7 item)
        {
            // Final nodes yield an empty array without calling GetChildren.
            return item.GetIsFinal() ? new TreeNode7[0] : item.GetChildren();
        }

        internal bool HasChildren(TreeNode7 item)
        {
            return item.GetIsNested();
        }

        internal IEnumerable<IPropertySet> GetChildNodes(IPropertySet item)
        {
            return item.Extent();
        }

        internal bool IsContainer(IPropertySet item)
        {
            return item is SpriteDecorator;
        }

        internal IEnumerable<int> GetPageIndices(IPropertySet item)
        {
            var c = ((SpriteDecorator)item).GetTargets();
            // GetItemIndex is created on first use and then reused, and each target tuple is
            // projected to its int first item.
            var u1 = GetItemIndex ?? (GetItemIndex = x => x.Item1);
            return c.Select(u1);
        }
    }

    private sealed class ViewportBounds
    {
        public IPropertySet Box;

        /// <summary>
        /// Same band as the one FilterVisible builds: infinite width from Offset, with height Host
        /// for CommentWrapper and Length otherwise.
        /// </summary>
        internal RectangleF GetBounds()
        {
            return this.Box is CommentWrapper ? new RectangleF(0, (float)this.Box.Offset(), float.PositiveInfinity, (float)this.Box.Host()) : new RectangleF(0, (float)Box.Offset(), float.PositiveInfinity, (float)Box.Length());
        }
    }

    /// <summary>
    /// Pairs a resolver node with a placement context for ItemSizeResolver.
    /// </summary>
    private sealed class LayoutContext
    {
        public TreeNode7 Resolver;

        public PlacementContext Context;
    }
}
