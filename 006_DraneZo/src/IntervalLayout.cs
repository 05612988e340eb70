/*
 * Keeps two lists of untyped items, PrimaryItems and SecondaryItems, and does interval arithmetic
 * on four numbers read from each item through ValueConverter2 by id. The 847852583 and 2089909180
 * values form the span that HorizontalGap and DistanceX combine, and the 4202101 and 437082891
 * values form the span that VerticalGap and DistanceY combine. Query methods test points and spans
 * against RangeNode3 ranges or raw bounds and return flags or new lists. The merge methods edit
 * the two lists in place: they fold near-duplicate items together with ResolvePairX or
 * ResolvePairY and remove the absorbed ones, and ProcessAll runs them in a fixed order. GetField,
 * SetField and InvokeMethod expose the fields and methods through integer ids.
 */
using System;

internal sealed class IntervalLayout : MemberAccessor
{
    /// <summary>
    /// Equals 0.17. IsInsideSpan uses it in extend mode to move the lower bound down by 17% of each
    /// range's width; for a range with Left 100 and width 50 the bound becomes 100 - 8.5 = 91.5. It
    /// is static and writable, so a change affects every instance.
    /// </summary>
    public static double WidthExtension = 17d / 100d;
    /// <summary>
    /// Upper bound on item distance for merging. It is exclusive in CanMergeX, CanMergeY and the
    /// flag branch of ResolvePairX/ResolvePairY, and inclusive in ShouldMergeX and ShouldMergeY. It
    /// is static and shared by all instances.
    /// </summary>
    public static int MergeDistance = 3;
    /// <summary>
    /// Inclusive lower bound on DistanceX or DistanceY that ResolvePairX and ResolvePairY need
    /// before they set any flags on the merged pair.
    /// </summary>
    public static int MinDistance = 1;
    /// <summary>
    /// List used by MergeAlongX, SnapWidthX, CombineY, RemoveCoveredY and the Select and AnyOverlap
    /// queries. GetField and SetField also expose it under id 938255785.
    /// </summary>
    public ElementList3<object> PrimaryItems;
    /// <summary>
    /// List used by MergeAlongY, SnapHeightY, CombineX, RemoveCoveredX and the covering queries.
    /// GetField and SetField also expose it under id 1205343867.
    /// </summary>
    public ElementList3<object> SecondaryItems;
    /// <summary>
    /// Slack for the 4202101/437082891 spans: SnapHeightY copies a span when DistanceY is at most
    /// this, and ShouldMergeY needs DistanceY within it. Set to 1 by InitializeFields, and settable
    /// through id 368224933.
    /// </summary>
    public int YTolerance;
    /// <summary>
    /// Slack for the 847852583/2089909180 spans, used by SnapWidthX and ShouldMergeX. Set to 1 by
    /// InitializeFields, and settable through id 283481700.
    /// </summary>
    public int XTolerance;

    public IntervalLayout()
    {
        // All setup is delegated to InitializeFields, so the fields keep their defaults until it
        // runs.
        InitializeFields(this);
    }

    /// <summary>
    /// Sets both tolerances to 1 and gives the instance two new empty lists, which replace any
    /// lists it held before.
    /// </summary>
    protected static void InitializeFields(IntervalLayout layout)
    {
        layout.XTolerance = 1;
        layout.YTolerance = 1;
        layout.PrimaryItems = new ElementList3<object>();
        layout.SecondaryItems = new ElementList3<object>();
    }

    /// <summary>
    /// Tests whether value lies in a closed interval: min(value, hi) - max(value, lo) is zero or
    /// more only when lo &lt;= value &lt;= hi. With a range it uses Left..Right as given, so a
    /// range with Left &gt; Right always gives false. With a null range it orders first and second
    /// itself: value 5 with 8 and 2 gives 5 - 5 = 0, so true, while value 9 gives 8 - 9 = -1, so
    /// false.
    /// </summary>
    public static bool OverlapsHorizontal(double value, RangeNode3 range, Tolerance<double> first = default(Tolerance<double>), Tolerance<double> second = default(Tolerance<double>))
    {
        return range != null ? ((double)System.Math.Min(value, range.Right) - System.Math.Max(value, range.Left)) >= 0 : ((double)System.Math.Min(value, System.Math.Max(first.Value, second.Value)) - System.Math.Max(value, System.Math.Min(first.Value, second.Value))) >= 0;
    }

    /// <summary>
    /// Same closed-interval test as OverlapsHorizontal, but it uses the range's Bottom as the low
    /// end and Top as the high end. A range whose Bottom is above its Top never matches.
    /// </summary>
    public static bool OverlapsVertical(double value, RangeNode3 range, Tolerance<double> first = default(Tolerance<double>), Tolerance<double> second = default(Tolerance<double>))
    {
        return range != null ? ((double)System.Math.Min(value, range.Top) - System.Math.Max(value, range.Bottom)) >= 0 : ((double)System.Math.Min(value, System.Math.Max(first.Value, second.Value)) - System.Math.Max(value, System.Math.Min(first.Value, second.Value))) >= 0;
    }

    /// <summary>
    /// Strict test on the item's 847852583 value. The value must be above the smaller Left of the
    /// two ranges and below the larger Right. With extend, each Left is first lowered by
    /// WidthExtension times that range's width, so points slightly left of both ranges also pass.
    /// The right bound never changes.
    /// </summary>
    public static bool IsInsideSpan(object item, RangeNode3 first, RangeNode3 second, bool extend)
    {
        return extend ? ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) > System.Math.Min(first.Left - first.GetWidth() * WidthExtension, second.Left - second.GetWidth() * WidthExtension) && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) < System.Math.Max(first.Right, second.Right) : ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) > System.Math.Min(first.Left, second.Left) && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) < System.Math.Max(first.Right, second.Right);
    }

    /// <summary>
    /// Linear scan that returns the item with the smallest 847852583 value. Because the comparison
    /// is strict, the first of several equal items wins. An empty list gives null.
    /// </summary>
    public static object FindMinByX(ElementList3<object> items)
    {
        object result = null;
        int index = 0;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (result == null)
                result = item;
            else if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) < ValueConverter2.GetDouble(result, StringTable5.Lookup(-844174610), 847852583, true))
                result = item;
        }

        return result;
    }

    /// <summary>
    /// Returns the item with the largest 847852583 value, keeping the earliest one on ties. An
    /// empty list gives null.
    /// </summary>
    public static object FindMaxByX(ElementList3<object> items)
    {
        object result = null;
        int index = 0;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (result == null)
                result = item;
            else if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) > ValueConverter2.GetDouble(result, StringTable5.Lookup(-844174610), 847852583, true))
                result = item;
        }

        return result;
    }

    /// <summary>
    /// Returns the item with the largest 4202101 value, keeping the earliest one on ties. An empty
    /// list gives null.
    /// </summary>
    public static object FindMaxByY(ElementList3<object> items)
    {
        object result = null;
        int index = 0;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (result == null)
                result = item;
            else if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) > ValueConverter2.GetDouble(result, StringTable5.Lookup(-844186389), 4202101, true))
                result = item;
        }

        return result;
    }

    /// <summary>
    /// Returns the first item whose 4202101 value equals y exactly (double ==), or null when none
    /// does.
    /// </summary>
    public static object FindByY(ElementList3<object> items, double y)
    {
        int index = 0;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) == y)
                return item;
        }

        return null;
    }

    /// <summary>
    /// Keeps the item with the smallest 4202101 value seen so far, but stops the scan as soon as
    /// box.Bottom is at or below that item's 437082891 value. The result therefore depends on list
    /// order: if the first item already meets the test, it is returned without looking at the rest.
    /// </summary>
    public static object FindNearestBelow(BoundingBox3 box, ElementList3<object> items)
    {
        object result = null;
        int index = 0;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (result == null)
                result = item;
            else if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) < ValueConverter2.GetDouble(result, StringTable5.Lookup(-844186389), 4202101, true))
                result = item;
            // This check runs after every item, including the first one, so it can end the loop
            // before any comparison has been made.
            if (box.Bottom <= ValueConverter2.GetDouble(result, StringTable5.Lookup(-844175305), 437082891, true))
                break;
        }

        return result;
    }

    /// <summary>
    /// Passes a shared ValueComparer3 to the list's ForEach. The instance is created on first use
    /// and cached in the static field.
    /// </summary>
    public static void AddHorizontalAligner(ElementList3<object> items)
    {
        items.ForEach(ValueComparer3.Instance ?? (ValueComparer3.Instance = new ValueComparer3()));
    }

    /// <summary>
    /// Same pattern with a cached ValueComparer2 instance. MergeAlongY, ArrangeX and SnapHeightY
    /// call this before they walk SecondaryItems pair by pair.
    /// </summary>
    public static void AddVerticalAligner(ElementList3<object> items)
    {
        items.ForEach(ValueComparer2.Instance ?? (ValueComparer2.Instance = new ValueComparer2()));
    }

    /// <summary>
    /// Same pattern with a cached ValueComparer instance. MergeAlongX calls this before it compares
    /// neighbouring PrimaryItems.
    /// </summary>
    public static void AddCenterAligner(ElementList3<object> items)
    {
        items.ForEach(ValueComparer.Instance ?? (ValueComparer.Instance = new ValueComparer()));
    }

    public void AddToPrimary(object item)
    {
        PrimaryItems.Add(item);
    }

    public void AddToSecondary(object item)
    {
        SecondaryItems.Add(item);
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers that change it change this instance's state.
    /// </summary>
    public ElementList3<object> GetPrimary()
    {
        return PrimaryItems;
    }

    public ElementList3<object> GetSecondary()
    {
        return SecondaryItems;
    }

    /// <summary>
    /// Overlap length of the two 847852583..2089909180 spans: min of the 2089909180 values minus
    /// max of the 847852583 values. Spans 0..10 and 8..20 give 10 - 8 = 2. A negative result is the
    /// size of the gap between the spans. Unlike VerticalGap it does not reorder each item's pair
    /// first, and it is always exactly -DistanceX.
    /// </summary>
    public double HorizontalGap(object first, object second)
    {
        return System.Math.Min((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844174605), 2089909180, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844174605), 2089909180, true)) - System.Math.Max((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844174610), 847852583, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844174610), 847852583, true));
    }

    /// <summary>
    /// Overlap length of the two items' 4202101/437082891 spans. Each item's pair is first put in
    /// order with Max/Min, so the result does not depend on which value is larger. Spans 10..20 and
    /// 11..21 give 20 - 11 = 9, and a negative result means a gap.
    /// </summary>
    public double VerticalGap(object first, object second)
    {
        return (double)System.Math.Min((double)System.Math.Max((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844175305), 437082891, true)), (double)System.Math.Max((double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844175305), 437082891, true))) - System.Math.Max((double)System.Math.Min((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844175305), 437082891, true)), (double)System.Math.Min((double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844175305), 437082891, true)));
    }

    /// <summary>
    /// True when the item's ordered 4202101/437082891 span and the box's ordered Top/Bottom span
    /// overlap or touch (overlap length zero or more).
    /// </summary>
    public bool IntersectsBox(object item, RangeNode3 box)
    {
        return (double)System.Math.Min((double)System.Math.Max((double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true)), (double)System.Math.Max((double)box.Top, (double)box.Bottom)) - System.Math.Max((double)System.Math.Min((double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true)), (double)System.Math.Min((double)box.Top, (double)box.Bottom)) >= 0;
    }

    /// <summary>
    /// Overlap length of the item's ordered 847852583/2089909180 span with the box's ordered
    /// Left/Right span. It equals the box's own span length only when the item's span fully covers
    /// the box horizontally, and CollectAdjacent relies on that.
    /// </summary>
    public double LeftGap(object item, RangeNode3 box)
    {
        return (double)System.Math.Min((double)System.Math.Max((double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true), (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true)), (double)System.Math.Max((double)box.Left, (double)box.Right)) - System.Math.Max((double)System.Math.Min((double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true), (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true)), (double)System.Math.Min((double)box.Left, (double)box.Right));
    }

    /// <summary>
    /// Strict test that the item's 437082891 value lies above the lower of the two Bottoms and
    /// below the higher of the two Tops.
    /// </summary>
    public bool IsBelowSpan(object item, RangeNode3 first, RangeNode3 second)
    {
        return ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) > System.Math.Min(first.Bottom, second.Bottom) && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) < System.Math.Max(first.Top, second.Top);
    }

    /// <summary>
    /// Builds a new list, in list order, of the PrimaryItems that vertically touch both ranges and
    /// whose 847852583 value passes IsInsideSpan. An empty PrimaryItems gives an empty result.
    /// </summary>
    public ElementList3<object> SelectWithinSpan(RangeNode3 first, RangeNode3 second, bool extend)
    {
        ElementList3<object> result = new ElementList3<object>();
        int index = 0;
        ElementList3<object> items = this.PrimaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (IntersectsBox(item, first) && IntersectsBox(item, second) && IsInsideSpan(item, first, second, extend))
                result.Add(item);
        }

        return result;
    }

    /// <summary>
    /// Returns true at the first PrimaryItem whose 847852583 value lies in the closed interval
    /// between left and right (in either order) and whose 437082891..4202101 span contains firstY
    /// or secondY. Returns false when no item matches or the list is empty.
    /// </summary>
    public bool AnyOverlapInRange(double left, double right, double firstY, double secondY)
    {
        int index = 0;
        ElementList3<object> items = this.PrimaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (!OverlapsHorizontal(ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true), null, new Tolerance<double>(left, true), new Tolerance<double>(right, true)))
                continue;
            // secondY is tried only when firstY misses, so one hit on either Y is enough.
            if (!OverlapsVertical(firstY, null, new Tolerance<double>(ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true), true), new Tolerance<double>(ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true), true)))
            {
                if (!OverlapsVertical(secondY, null, new Tolerance<double>(ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true), true), new Tolerance<double>(ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true), true)))
                    continue;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Looks for a SecondaryItem that sits inside the given bounds. Its 847852583 value must be at
    /// least left, its 2089909180 value at most right, its 4202101 value at most top and its
    /// 437082891 value at least bottom. It must also be more than 15 wide in the
    /// 847852583/2089909180 sense, so an item spanning 10..24 (width 14) is skipped even when it
    /// fits.
    /// </summary>
    public bool AnyCoveredTop(double left, double right, double top, double bottom)
    {
        int index = 0;
        ElementList3<object> items = this.SecondaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) < left || ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true) > right || ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) > top || ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) < bottom || (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true) - (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) <= 15)
                continue;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first SecondaryItem whose 847852583 value is at or below left,
    /// 2089909180 value at or above right, 4202101 value at or below top and 437082891 value at or
    /// above bottom. All four bounds are inclusive and there is no width limit.
    /// </summary>
    public bool AnyCoveredBottom(double left, double right, double top, double bottom)
    {
        int index = 0;
        ElementList3<object> items = this.SecondaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) <= left && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true) >= right && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) <= top && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) >= bottom)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Collects the SecondaryItems that meet the bounds with one unit of slack on three sides. The
    /// 847852583 value may exceed left by 1, the 2089909180 value may fall 1 short of right, and
    /// the 4202101 value may exceed top by 1. The 437082891 value must still be at least bottom,
    /// with no slack.
    /// </summary>
    public ElementList3<object> SelectCovering(double left, double right, double top, double bottom, bool skipFlagged)
    {
        ElementList3<object> result = new ElementList3<object>();
        int index = 0;
        ElementList3<object> items = this.SecondaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            // When skipFlagged is set, items whose 1716636610 value converts to true are left out.
            // Items whose 1247572323 text equals ColorSpec.ThirdSpecialText are always left out.
            if (skipFlagged && ValueConverter2.ToBoolean(ValueConverter2.GetValue(item, StringTable5.Lookup(-843730179), 1716636610, true)))
                continue;
            if (ValueConverter2.ToText(ValueConverter2.GetValue(item, StringTable5.Lookup(-844749415), 1247572323, true)) == ColorSpec.ThirdSpecialText)
                continue;
            if ((double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) - 1 <= left && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true) + 1 >= right && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) <= top + 1 && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) >= bottom)
                result.Add(item);
        }

        return result;
    }

    /// <summary>
    /// Collects the PrimaryItems whose 847852583..2089909180 span lies within left..right and whose
    /// 4202101 and 437082891 values sit on either side of y. All comparisons are inclusive, so an
    /// item with an edge exactly at y is included.
    /// </summary>
    public ElementList3<object> SelectCrossingY(double left, double right, double y)
    {
        ElementList3<object> result = new ElementList3<object>();
        int index = 0;
        ElementList3<object> items = this.PrimaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) >= left && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true) <= right && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) >= y && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) <= y)
                result.Add(item);
        }

        return result;
    }

    /// <summary>
    /// Collects the PrimaryItems that lie roughly inside the bounds. There is 1 unit of slack on
    /// the 847852583, 2089909180 and 4202101 sides and 7 units on the 437082891 side. With bottom
    /// 100, an item with 437082891 value 106 passes (99 &lt;= 100) and one with 108 fails (101 &gt;
    /// 100).
    /// </summary>
    public ElementList3<object> SelectNear(double left, double right, double top, double bottom)
    {
        ElementList3<object> result = new ElementList3<object>();
        int index = 0;
        ElementList3<object> items = this.PrimaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174610), 847852583, true) >= left - 1 && (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844174605), 2089909180, true) - 1 <= right && ValueConverter2.GetDouble(item, StringTable5.Lookup(-844186389), 4202101, true) >= top - 1 && (double)ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) - 7 <= bottom)
                result.Add(item);
        }

        return result;
    }

    /// <summary>
    /// Picks the SecondaryItems that fully cover both ranges horizontally and whose 437082891 value
    /// lies strictly inside the two ranges' combined vertical span. The coverage check is an exact
    /// double comparison of LeftGap against GetWidth, so any rounding difference excludes the item.
    /// </summary>
    public ElementList3<object> CollectAdjacent(RangeNode3 first, RangeNode3 second)
    {
        ElementList3<object> result = new ElementList3<object>();
        int index = 0;
        ElementList3<object> items = this.SecondaryItems;
        while (index < items.Count)
        {
            object item = items[index];
            ++index;
            if (LeftGap(item, second) != second.GetWidth() || LeftGap(item, first) != first.GetWidth() || !IsBelowSpan(item, first, second))
                continue;
            // When the ranges overlap by between 0 and 40 percent (both limits exclusive), an item
            // is kept only if its 437082891 value lies in a band set by the overlap width: below
            // first.Top + overlap and above second.Bottom - overlap.
            if (second.OverlapPercentWith(first) > 0 && second.OverlapPercentWith(first) < 40)
            {
                double overlap = second.OverlapWidth(first);
                if (first.Top + overlap > ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true) && second.Bottom - overlap < ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true))
                    result.Add(item);
            }
            else
            {
                // Otherwise the item is kept only when its 437082891 value falls outside both
                // ranges' closed Bottom..Top intervals, in the gap between them.
                if (OverlapsVertical(ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true), first))
                    continue;
                if (OverlapsVertical(ValueConverter2.GetDouble(item, StringTable5.Lookup(-844175305), 437082891, true), second))
                    continue;
                result.Add(item);
            }
        }

        return result;
    }

    /// <summary>
    /// Drops PrimaryItems that duplicate the item kept before them. The item is removed, not folded
    /// in, so the kept item's values do not change. The loop runs once for each element present at
    /// the start. The index only advances when an item is kept, because a removal moves the next
    /// item into the same slot. Each item is compared only with the last kept item, so the result
    /// depends on the order AddCenterAligner leaves.
    /// </summary>
    public void MergeAlongX()
    {
        AddCenterAligner(PrimaryItems);
        object previous = null;
        object current = null;
        int index = 0;
        int step = 0;
        int count = PrimaryItems.Count;
        while (step < count)
        {
            ++step;
            current = PrimaryItems[index];
            // Removal needs three things: the spans overlap or touch horizontally, the vertical
            // overlap is at least the current item's raw 4202101 - 437082891 height minus 2, and
            // the two heights match within 2. For previous 10..20 and current 11..21, the overlap
            // is 9 and 9 >= 10 - 2, so current is dropped if it also overlaps horizontally.
            if (previous != null && HorizontalGap(previous, current) >= 0 && VerticalGap(previous, current) >= (double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844186389), 4202101, true) - (double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844175305), 437082891, true) - 2 && DoubleComparer.AreApproximatelyEqual((double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844186389), 4202101, true) - (double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844175305), 437082891, true), (double)ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844186389), 4202101, true) - (double)ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844175305), 437082891, true), new Tolerance<double>(2, true)))
                PrimaryItems.Remove(current);
            else
            {
                previous = current;
                ++index;
            }
        }
    }

    /// <summary>
    /// Mirror of MergeAlongX on SecondaryItems with the two coordinate pairs swapped. It needs a
    /// non-negative vertical overlap, a horizontal overlap of at least the current width minus 2,
    /// and widths that match within 2. The item is removed without being folded into the one before
    /// it.
    /// </summary>
    public void MergeAlongY()
    {
        AddVerticalAligner(SecondaryItems);
        object previous = null;
        object current = null;
        int index = 0;
        int step = 0;
        int count = SecondaryItems.Count;
        while (step < count)
        {
            ++step;
            current = SecondaryItems[index];
            if (previous != null && VerticalGap(previous, current) >= 0 && HorizontalGap(previous, current) >= (double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844174605), 2089909180, true) - (double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844174610), 847852583, true) - 2 && DoubleComparer.AreApproximatelyEqual((double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844174605), 2089909180, true) - (double)ValueConverter2.GetDouble(current, StringTable5.Lookup(-844174610), 847852583, true), (double)ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844174605), 2089909180, true) - (double)ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844174610), 847852583, true), new Tolerance<double>(2, true)))
                SecondaryItems.Remove(current);
            else
            {
                previous = current;
                ++index;
            }
        }
    }

    /// <summary>
    /// Folds source into target. Target's 847852583..2089909180 span becomes the union of both
    /// spans. Before that, when the pair's DistanceY lies in [MinDistance, MergeDistance), one of
    /// two flag sets is written on both items. Callers remove source afterwards, so only target's
    /// changes remain in the list.
    /// </summary>
    public void ResolvePairX(object source, object target)
    {
        if (DistanceY(source, target) >= MinDistance && DistanceY(source, target) < MergeDistance)
        {
            // The 1717616342 values are compared after truncation to int. When they differ and
            // CanMergeX(target, source) holds, only the 188008091 flag is set on both items.
            if ((int)ValueConverter2.GetDouble(target, StringTable5.Lookup(-843740647), 1717616342, true) != (int)ValueConverter2.GetDouble(source, StringTable5.Lookup(-843740647), 1717616342, true) && CanMergeX(target, source))
            {
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(target, StringTable5.Lookup(-843730293), 188008091, (object)true));
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(source, StringTable5.Lookup(-843730293), 188008091, (object)true));
            }
            else
            {
                // In the other case both items get the 1585596047 flag. Both also get a 858822994
                // value equal to the combined extent: the larger 4202101 minus the smaller
                // 437082891. Items spanning 10..20 and 22..30 get 30 - 10 = 20. Source reads the
                // value from target, so the two always match.
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(target, StringTable5.Lookup(-843730276), 1585596047, (object)true));
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(source, StringTable5.Lookup(-843730276), 1585596047, (object)true));
                ValueConverter2.SetDouble(target, StringTable5.Lookup(-844355515), 858822994, System.Math.Max((double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844186389), 4202101, true)) - System.Math.Min((double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844175305), 437082891, true), (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844175305), 437082891, true)));
                ValueConverter2.SetDouble(source, StringTable5.Lookup(-844355515), 858822994, ValueConverter2.GetDouble(target, StringTable5.Lookup(-844355515), 858822994, true));
            }
        }

        // These union writes happen whether or not the distance window matched. Target's
        // 2089909180 value is written before its 847852583 value, and each is computed from values
        // read just before the write.
        ValueConverter2.SetDouble(target, StringTable5.Lookup(-844174605), 2089909180, System.Math.Max((double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844174605), 2089909180, true), (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844174605), 2089909180, true)));
        ValueConverter2.SetDouble(target, StringTable5.Lookup(-844174610), 847852583, System.Math.Min((double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844174610), 847852583, true), (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844174610), 847852583, true)));
        // Target keeps its own 1247572323 text when it matches source's or when target's span is
        // at least as wide as source's. Otherwise the next line copies source's text onto target.
        if (ValueConverter2.ToText(ValueConverter2.GetValue(target, StringTable5.Lookup(-844749415), 1247572323, true)) == ValueConverter2.ToText(ValueConverter2.GetValue(source, StringTable5.Lookup(-844749415), 1247572323, true)) || (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844174605), 2089909180, true) - (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844174610), 847852583, true) >= (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844174605), 2089909180, true) - (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844174610), 847852583, true))
            return;
        ValueConverter2.ToText(ValueConverter2.SetValue(target, StringTable5.Lookup(-844749415), 1247572323, (object)ValueConverter2.ToText(ValueConverter2.GetValue(source, StringTable5.Lookup(-844749415), 1247572323, true))));
    }

    /// <summary>
    /// Mirror of ResolvePairX with the coordinate pairs swapped. The distance window uses
    /// DistanceX, the extent written to 858822994 is the larger 2089909180 minus the smaller
    /// 847852583, and target's 4202101/437082891 span becomes the union of both spans.
    /// </summary>
    public void ResolvePairY(object source, object target)
    {
        if (DistanceX(source, target) >= MinDistance && DistanceX(source, target) < MergeDistance)
        {
            if ((int)ValueConverter2.GetDouble(target, StringTable5.Lookup(-843740647), 1717616342, true) != (int)ValueConverter2.GetDouble(source, StringTable5.Lookup(-843740647), 1717616342, true) && CanMergeY(target, source))
            {
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(target, StringTable5.Lookup(-843730293), 188008091, (object)true));
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(source, StringTable5.Lookup(-843730293), 188008091, (object)true));
            }
            else
            {
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(target, StringTable5.Lookup(-843730276), 1585596047, (object)true));
                ValueConverter2.ToBoolean(ValueConverter2.SetValue(source, StringTable5.Lookup(-843730276), 1585596047, (object)true));
                ValueConverter2.SetDouble(target, StringTable5.Lookup(-844355515), 858822994, System.Math.Max((double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844174605), 2089909180, true), (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844174605), 2089909180, true)) - System.Math.Min((double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844174610), 847852583, true), (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844174610), 847852583, true)));
                ValueConverter2.SetDouble(source, StringTable5.Lookup(-844355515), 858822994, ValueConverter2.GetDouble(target, StringTable5.Lookup(-844355515), 858822994, true));
            }
        }

        ValueConverter2.SetDouble(target, StringTable5.Lookup(-844186389), 4202101, System.Math.Max((double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844186389), 4202101, true)));
        ValueConverter2.SetDouble(target, StringTable5.Lookup(-844175305), 437082891, System.Math.Min((double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844175305), 437082891, true), (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844175305), 437082891, true)));
        if (ValueConverter2.ToText(ValueConverter2.GetValue(target, StringTable5.Lookup(-844749415), 1247572323, true)) == ValueConverter2.ToText(ValueConverter2.GetValue(source, StringTable5.Lookup(-844749415), 1247572323, true)) || (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844186389), 4202101, true) - (double)ValueConverter2.GetDouble(target, StringTable5.Lookup(-844175305), 437082891, true) >= (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844186389), 4202101, true) - (double)ValueConverter2.GetDouble(source, StringTable5.Lookup(-844175305), 437082891, true))
            return;
        ValueConverter2.ToText(ValueConverter2.SetValue(target, StringTable5.Lookup(-844749415), 1247572323, (object)ValueConverter2.ToText(ValueConverter2.GetValue(source, StringTable5.Lookup(-844749415), 1247572323, true))));
    }

    /// <summary>
    /// Gap between the two 847852583..2089909180 spans: max of the 847852583 values minus min of
    /// the 2089909180 values. Spans 0..10 and 12..20 give 12 - 10 = 2. Overlapping spans give a
    /// negative value, so checks with "&lt;= tolerance" also accept any overlap.
    /// </summary>
    public double DistanceX(object first, object second)
    {
        return System.Math.Max((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844174610), 847852583, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844174610), 847852583, true)) - System.Math.Min((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844174605), 2089909180, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844174605), 2089909180, true));
    }

    /// <summary>
    /// Gap between the two spans: max of the 437082891 values minus min of the 4202101 values.
    /// Spans 10..20 and 22..30 give 22 - 20 = 2, and overlapping spans give a negative value.
    /// </summary>
    public double DistanceY(object first, object second)
    {
        return System.Math.Max((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844175305), 437082891, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844175305), 437082891, true)) - System.Math.Min((double)ValueConverter2.GetDouble(first, StringTable5.Lookup(-844186389), 4202101, true), (double)ValueConverter2.GetDouble(second, StringTable5.Lookup(-844186389), 4202101, true));
    }

    /// <summary>
    /// True only when the two 1247572323 texts are equal, both 847852583 values and both 2089909180
    /// values match within a tolerance of 1, and DistanceY is below MergeDistance. Because
    /// DistanceY is negative for overlapping spans, items that overlap vertically always pass the
    /// last test.
    /// </summary>
    public bool CanMergeX(object first, object second)
    {
        return ValueConverter2.ToText(ValueConverter2.GetValue(first, StringTable5.Lookup(-844749415), 1247572323, true)) == ValueConverter2.ToText(ValueConverter2.GetValue(second, StringTable5.Lookup(-844749415), 1247572323, true)) && (DoubleComparer.AreApproximatelyEqual(ValueConverter2.GetDouble(first, StringTable5.Lookup(-844174610), 847852583, true), ValueConverter2.GetDouble(second, StringTable5.Lookup(-844174610), 847852583, true), new Tolerance<double>(1, true)) && DoubleComparer.AreApproximatelyEqual(ValueConverter2.GetDouble(first, StringTable5.Lookup(-844174605), 2089909180, true), ValueConverter2.GetDouble(second, StringTable5.Lookup(-844174605), 2089909180, true), new Tolerance<double>(1, true)) ? DistanceY(first, second) < MergeDistance : false);
    }

    /// <summary>
    /// Mirror of CanMergeX. It matches the 4202101 and 437082891 values within 1 and needs
    /// DistanceX below MergeDistance, along with equal 1247572323 text.
    /// </summary>
    public bool CanMergeY(object first, object second)
    {
        return ValueConverter2.ToText(ValueConverter2.GetValue(first, StringTable5.Lookup(-844749415), 1247572323, true)) == ValueConverter2.ToText(ValueConverter2.GetValue(second, StringTable5.Lookup(-844749415), 1247572323, true)) && (DoubleComparer.AreApproximatelyEqual(ValueConverter2.GetDouble(first, StringTable5.Lookup(-844186389), 4202101, true), ValueConverter2.GetDouble(second, StringTable5.Lookup(-844186389), 4202101, true), new Tolerance<double>(1, true)) && DoubleComparer.AreApproximatelyEqual(ValueConverter2.GetDouble(first, StringTable5.Lookup(-844175305), 437082891, true), ValueConverter2.GetDouble(second, StringTable5.Lookup(-844175305), 437082891, true), new Tolerance<double>(1, true)) ? DistanceX(first, second) < MergeDistance : false);
    }

    /// <summary>
    /// Compares each SecondaryItem with every other one and folds together each pair that CanMergeX
    /// or ShouldMergeX accepts. The item with the larger 4202101 value survives. Both loops count
    /// steps against list sizes taken before any removal. The outer loop also stops once outerIndex
    /// passes the end of the shrinking list.
    /// </summary>
    public void RemoveCoveredX()
    {
        int innerIndex;
        int outerIndex = 0;
        innerIndex = 0;
        int outerStep = 0;
        int count = SecondaryItems.Count;
        while (outerStep < count)
        {
            ++outerStep;
            if (outerIndex >= SecondaryItems.Count)
                break;
            object outer = SecondaryItems[outerIndex];
            innerIndex = 0;
            int innerStep = 0;
            int innerCount = SecondaryItems.Count;
            while (innerStep < innerCount)
            {
                ++innerStep;
                object inner = SecondaryItems[innerIndex];
                // The outer item meets itself in the scan; it is skipped so it is never merged
                // with itself.
                if (ValueConverter2.AreSame(outer, inner))
                {
                    ++innerIndex;
                }
                else
                {
                    if (CanMergeX(outer, inner) || ShouldMergeX(outer, inner))
                    {
                        if (ValueConverter2.GetDouble(outer, StringTable5.Lookup(-844186389), 4202101, true) > ValueConverter2.GetDouble(inner, StringTable5.Lookup(-844186389), 4202101, true))
                        {
                            // The outer item survives here. inner is removed, and when inner sat
                            // before outer, outer's index drops by one to keep pointing at it.
                            // innerIndex is stepped back so the ++ below lands on the item that
                            // moved into inner's slot.
                            ResolvePairX(inner, outer);
                            SecondaryItems.Remove(inner);
                            if (innerIndex < outerIndex)
                                --outerIndex;
                            --innerIndex;
                        }
                        else
                        {
                            // The inner item survives here. outer is removed and the inner scan
                            // ends. outerIndex is decremented so the ++ at the end of the outer
                            // loop revisits the same slot, which now holds the next item.
                            ResolvePairX(outer, inner);
                            SecondaryItems.Remove(outer);
                            --outerIndex;
                            break;
                        }
                    }

                    ++innerIndex;
                }
            }

            ++outerIndex;
        }
    }

    /// <summary>
    /// Mirror of RemoveCoveredX on PrimaryItems, using CanMergeY/ShouldMergeY and ResolvePairY, and
    /// again keeping the item with the larger 4202101 value. The outer loop stops when outerIndex
    /// equals the current list count. Unlike RemoveCoveredX, removing inner does not adjust
    /// outerIndex.
    /// </summary>
    public void RemoveCoveredY()
    {
        int innerIndex;
        int outerIndex = 0;
        innerIndex = 0;
        int outerStep = 0;
        int count = PrimaryItems.Count;
        while (outerStep < count)
        {
            ++outerStep;
            object outer = outerIndex < PrimaryItems.Count ? PrimaryItems[outerIndex] : null;
            innerIndex = 0;
            if (outerIndex != PrimaryItems.Count)
            {
                int innerStep = 0;
                int innerCount = PrimaryItems.Count;
                while (innerStep < innerCount)
                {
                    ++innerStep;
                    object inner = PrimaryItems[innerIndex];
                    if (ValueConverter2.AreSame(outer, inner))
                    {
                        ++innerIndex;
                    }
                    else
                    {
                        if (CanMergeY(outer, inner) || ShouldMergeY(outer, inner))
                        {
                            if (ValueConverter2.GetDouble(outer, StringTable5.Lookup(-844186389), 4202101, true) > ValueConverter2.GetDouble(inner, StringTable5.Lookup(-844186389), 4202101, true))
                            {
                                ResolvePairY(inner, outer);
                                PrimaryItems.Remove(inner);
                                --innerIndex;
                            }
                            else
                            {
                                ResolvePairY(outer, inner);
                                PrimaryItems.Remove(outer);
                                --outerIndex;
                                break;
                            }
                        }

                        ++innerIndex;
                    }
                }

                ++outerIndex;
            }
            else
                break;
        }
    }

    /// <summary>
    /// Runs the Secondary-list steps in order. SnapHeightY rewrites coordinates and removes items,
    /// then the vertical aligner runs again on the result before CombineX and RemoveCoveredX fold
    /// the remaining neighbours and pairs.
    /// </summary>
    public void ArrangeX()
    {
        SnapHeightY();
        AddVerticalAligner(SecondaryItems);
        CombineX();
        RemoveCoveredX();
    }

    /// <summary>
    /// Runs the Primary-list steps in order: SnapWidthX, the horizontal aligner again, CombineY,
    /// then RemoveCoveredY.
    /// </summary>
    public void ArrangeY()
    {
        SnapWidthX();
        AddHorizontalAligner(PrimaryItems);
        CombineY();
        RemoveCoveredY();
    }

    /// <summary>
    /// Walks PrimaryItems after the horizontal aligner. An item that CanMergeY accepts against the
    /// one before it is folded into that one and removed; the index steps back so the item that
    /// moves into the slot is seen next, and previous stays the same. Otherwise, when the two spans
    /// overlap or lie within XTolerance of each other, the current item takes the previous item's
    /// 847852583 and 2089909180 values. Snapped values then pass on to following items.
    /// </summary>
    public void SnapWidthX()
    {
        AddHorizontalAligner(PrimaryItems);
        object previous = null;
        int index = 0;
        ElementList3<object> items = this.PrimaryItems;
        while (index < items.Count)
        {
            object current = items[index];
            ++index;
            if (previous != null)
            {
                if (CanMergeY(current, previous))
                {
                    ResolvePairY(current, previous);
                    PrimaryItems.Remove(current);
                    --index;
                    continue;
                }

                // With previous 10..50, current 51..90 and XTolerance 1, the gap is 50 - 51 = -1
                // and -1 + 1 = 0, so current becomes 10..50.
                if (HorizontalGap(previous, current) + XTolerance >= 0)
                {
                    ValueConverter2.SetDouble(current, StringTable5.Lookup(-844174610), 847852583, ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844174610), 847852583, true));
                    ValueConverter2.SetDouble(current, StringTable5.Lookup(-844174605), 2089909180, ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844174605), 2089909180, true));
                }
            }

            previous = current;
        }
    }

    /// <summary>
    /// Mirror of SnapWidthX on SecondaryItems. It folds items that CanMergeX accepts, and when
    /// DistanceY is at most YTolerance it copies the previous item's 437082891 and 4202101 values
    /// onto the current item.
    /// </summary>
    public void SnapHeightY()
    {
        AddVerticalAligner(SecondaryItems);
        object previous = null;
        int index = 0;
        ElementList3<object> items = this.SecondaryItems;
        while (index < items.Count)
        {
            object current = items[index];
            ++index;
            if (previous != null)
            {
                if (CanMergeX(current, previous))
                {
                    ResolvePairX(current, previous);
                    SecondaryItems.Remove(current);
                    --index;
                    continue;
                }

                if (DistanceY(previous, current) <= YTolerance)
                {
                    ValueConverter2.SetDouble(current, StringTable5.Lookup(-844175305), 437082891, ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844175305), 437082891, true));
                    ValueConverter2.SetDouble(current, StringTable5.Lookup(-844186389), 4202101, ValueConverter2.GetDouble(previous, StringTable5.Lookup(-844186389), 4202101, true));
                }
            }

            previous = current;
        }
    }

    /// <summary>
    /// Accepts a pair when DistanceX is at most XTolerance (overlap counts), DistanceY is at most
    /// MergeDistance, and the 1247572323 texts are equal or either one equals the StringTable5
    /// entry -843739782.
    /// </summary>
    public bool ShouldMergeX(object first, object second)
    {
        return DistanceX(first, second) <= XTolerance && (DistanceY(first, second) <= MergeDistance && (ValueConverter2.ToText(ValueConverter2.GetValue(first, StringTable5.Lookup(-844749415), 1247572323, true)) == ValueConverter2.ToText(ValueConverter2.GetValue(second, StringTable5.Lookup(-844749415), 1247572323, true)) || ValueConverter2.ToText(ValueConverter2.GetValue(first, StringTable5.Lookup(-844749415), 1247572323, true)) == StringTable5.Lookup(-843739782) || ValueConverter2.ToText(ValueConverter2.GetValue(second, StringTable5.Lookup(-844749415), 1247572323, true)) == StringTable5.Lookup(-843739782)));
    }

    /// <summary>
    /// Accepts a pair on distance alone: DistanceX at most MergeDistance and DistanceY at most
    /// YTolerance, with no text comparison.
    /// </summary>
    public bool ShouldMergeY(object first, object second)
    {
        return DistanceX(first, second) <= MergeDistance && DistanceY(first, second) <= YTolerance;
    }

    /// <summary>
    /// Single pass over SecondaryItems that folds each item ShouldMergeX accepts into the last kept
    /// item and removes it. Because previous grows with every fold, a run such as 0..10, 11..20,
    /// 21..30 (with the other tests met) can end as one 0..30 item. The step counter is bounded by
    /// the starting count, and the index advances only when an item is kept.
    /// </summary>
    public void CombineX()
    {
        object current = null;
        object previous = null;
        int index = 0;
        int step = 0;
        int count = SecondaryItems.Count;
        while (step < count)
        {
            ++step;
            current = SecondaryItems[index];
            if (previous != null && ShouldMergeX(current, previous))
            {
                ResolvePairX(current, previous);
                SecondaryItems.Remove(current);
            }
            else
            {
                previous = current;
                ++index;
            }
        }
    }

    /// <summary>
    /// Same single-pass fold as CombineX, applied to PrimaryItems with ShouldMergeY and
    /// ResolvePairY.
    /// </summary>
    public void CombineY()
    {
        object current = null;
        object previous = null;
        int index = 0;
        int step = 0;
        int count = PrimaryItems.Count;
        while (step < count)
        {
            ++step;
            current = PrimaryItems[index];
            if (previous != null && ShouldMergeY(current, previous))
            {
                ResolvePairY(current, previous);
                PrimaryItems.Remove(current);
            }
            else
            {
                previous = current;
                ++index;
            }
        }
    }

    /// <summary>
    /// Fixed pipeline: MergeAlongX drops duplicates from PrimaryItems, MergeAlongY does the same
    /// for SecondaryItems, then ArrangeY processes PrimaryItems and ArrangeX processes
    /// SecondaryItems.
    /// </summary>
    public void ProcessAll()
    {
        MergeAlongX();
        MergeAlongY();
        ArrangeY();
        ArrangeX();
    }

    /// <summary>
    /// The two tolerance ids store value cast to int, which truncates toward zero (2.9 becomes 2).
    /// The original double is returned, not the stored int. Other ids go to the base class.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool notify)
    {
        if (id == 283481700)
        {
            XTolerance = (int)value;
            return value;
        }

        if (id == 368224933)
        {
            YTolerance = (int)value;
            return value;
        }

        return base.SetNumberField(name, id, value, notify);
    }

    /// <summary>
    /// Tolerances are converted with ValueConverter2.ToInt32. For the list ids, value is cast to
    /// IAttributeMap2 and unwrapped into an ElementList3, so a value of any other type fails at the
    /// cast. The incoming value is returned unchanged.
    /// </summary>
    public override object SetField(string name, int id, object value, bool notify)
    {
        switch (id)
        {
            case 283481700:
                XTolerance = ValueConverter2.ToInt32(value);
                return value;
            case 368224933:
                YTolerance = ValueConverter2.ToInt32(value);
                return value;
            case 1205343867:
                SecondaryItems = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            case 938255785:
                PrimaryItems = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            default:
                return base.SetField(name, id, value, notify);
        }
    }

    /// <summary>
    /// Tolerance and list ids return the field values. Secondary and primary lists can also be
    /// reached through ids 677650011 and 2145187209 via the getters. Every other listed id returns
    /// a PropertyAccessor bound to this instance, carrying the same id that InvokeMethod dispatches
    /// on. Unknown ids go to the base class.
    /// </summary>
    public override object GetField(
      string name,
      int id,
      bool option1 = false,
      bool option2 = false,
      bool option3 = false)
    {
        switch (id)
        {
            case 98114890:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730079), 98114890);
            case 105709792:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727143), 105709792);
            case 125454783:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727479), 125454783);
            case 138679042:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727306), 138679042);
            case 150731446:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727119), 150731446);
            case 211432813:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727616), 211432813);
            case 283481700:
                return XTolerance;
            case 288350080:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727265), 288350080);
            case 368224933:
                return YTolerance;
            case 469599486:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727764), 469599486);
            case 558888294:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727340), 558888294);
            case 584109472:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727517), 584109472);
            case 677650011:
                return GetSecondary();
            case 743316816:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730122), 743316816);
            case 823966121:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727803), 823966121);
            case 836866114:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729944), 836866114);
            case 862907762:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727165), 862907762);
            case 906054307:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730016), 906054307);
            case 919064615:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730257), 919064615);
            case 938255785:
                return PrimaryItems;
            case 939723725:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727812), 939723725);
            case 1052590869:
                return new PropertyAccessor(this, StringTable5.Lookup(-843738719), 1052590869);
            case 1172611879:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727706), 1172611879);
            case 1205343867:
                return SecondaryItems;
            case 1250707426:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730158), 1250707426);
            case 1376741938:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727688), 1376741938);
            case 1383884776:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729976), 1383884776);
            case 1430895992:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730242), 1430895992);
            case 1467222815:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727233), 1467222815);
            case 1544525966:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727380), 1544525966);
            case 1639083861:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727742), 1639083861);
            case 1665079916:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727628), 1665079916);
            case 1665079917:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727642), 1665079917);
            case 1796871868:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727584), 1796871868);
            case 1808521748:
                return new PropertyAccessor(this, StringTable5.Lookup(-843738835), 1808521748);
            case 1907163089:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730039), 1907163089);
            case 2058333471:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727856), 2058333471);
            case 1942178752:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727409), 1942178752);
            case 2116622666:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727438), 2116622666);
            case 2128998925:
                return new PropertyAccessor(this, StringTable5.Lookup(-843738535), 2128998925);
            case 1933041608:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727224), 1933041608);
            case 2145187209:
                return GetPrimary();
            default:
                return base.GetField(name, id, option1, option2, option3);
        }
    }

    /// <summary>
    /// Only the two tolerance ids are answered here; every other id is passed to the base class.
    /// </summary>
    public override double GetNumberField(string name, int id, bool option1, bool option2)
    {
        if (id == 283481700)
            return XTolerance;
        return id != 368224933 ? base.GetNumberField(name, id, option1, option2) : YTolerance;
    }

    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 98114890:
                CombineX();
                return null;
            case 105709792:
                return GetPrimary();
            case 125454783:
                return AnyCoveredBottom((double)ValueConverter2.ToDouble(args[0]), (double)ValueConverter2.ToDouble(args[1]), (double)ValueConverter2.ToDouble(args[2]), (double)ValueConverter2.ToDouble(args[3]));
            case 138679042:
                return LeftGap(args[0], (RangeNode3)args[1]);
            case 150731446:
                AddToSecondary(args[0]);
                return null;
            case 211432813:
                return CollectAdjacent((RangeNode3)args[0], (RangeNode3)args[1]);
            case 288350080:
                return AnyOverlapInRange((double)ValueConverter2.ToDouble(args[0]), (double)ValueConverter2.ToDouble(args[1]), (double)ValueConverter2.ToDouble(args[2]), (double)ValueConverter2.ToDouble(args[3]));
            case 469599486:
                RemoveCoveredX();
                return null;
            case 558888294:
                return IsBelowSpan(args[0], (RangeNode3)args[1], (RangeNode3)args[2]);
            case 584109472:
                MergeAlongX();
                return null;
            case 743316816:
                return ShouldMergeX(args[0], args[1]);
            case 823966121:
                RemoveCoveredY();
                return null;
            case 836866114:
                SnapWidthX();
                return null;
            case 862907762:
                return GetSecondary();
            case 906054307:
                ArrangeX();
                return null;
            case 919064615:
                ProcessAll();
                return null;
            case 939723725:
                return CanMergeX(args[0], args[1]);
            case 1052590869:
                return VerticalGap(args[0], args[1]);
            case 1172611879:
                ResolvePairX(args[0], args[1]);
                return null;
            case 1250707426:
                return ShouldMergeY(args[0], args[1]);
            case 1376741938:
                MergeAlongY();
                return null;
            case 1383884776:
                SnapHeightY();
                return null;
            case 1430895992:
                CombineY();
                return null;
            case 1467222815:
                return SelectWithinSpan((RangeNode3)args[0], (RangeNode3)args[1], ValueConverter2.ToBoolean(args[2]));
            case 1544525966:
                return SelectCovering((double)ValueConverter2.ToDouble(args[0]), (double)ValueConverter2.ToDouble(args[1]), (double)ValueConverter2.ToDouble(args[2]), (double)ValueConverter2.ToDouble(args[3]), ValueConverter2.ToBoolean(args[4]));
            case 1639083861:
                ResolvePairY(args[0], args[1]);
                return null;
            case 1665079916:
                return DistanceX(args[0], args[1]);
            case 1665079917:
                return DistanceY(args[0], args[1]);
            case 1796871868:
                return SelectNear((double)ValueConverter2.ToDouble(args[0]), (double)ValueConverter2.ToDouble(args[1]), (double)ValueConverter2.ToDouble(args[2]), (double)ValueConverter2.ToDouble(args[3]));
            case 1808521748:
                return HorizontalGap(args[0], args[1]);
            case 1907163089:
                ArrangeY();
                return null;
            case 2058333471:
                return CanMergeY(args[0], args[1]);
            case 1942178752:
                return SelectCrossingY((double)ValueConverter2.ToDouble(args[0]), (double)ValueConverter2.ToDouble(args[1]), (double)ValueConverter2.ToDouble(args[2]));
            case 2116622666:
                return AnyCoveredTop((double)ValueConverter2.ToDouble(args[0]), (double)ValueConverter2.ToDouble(args[1]), (double)ValueConverter2.ToDouble(args[2]), (double)ValueConverter2.ToDouble(args[3]));
            case 2128998925:
                return IntersectsBox(args[0], (RangeNode3)args[1]);
            case 1933041608:
                AddToPrimary(args[0]);
                return null;
            default:
                return base.InvokeMethod(name, id, args);
        }
    }

    /// <summary>
    /// Adds six names from StringTable5 to the caller's list, then lets the base class add its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843727199));
        names.Add(StringTable5.Lookup(-843727033));
        names.Add(StringTable5.Lookup(-843727011));
        names.Add(StringTable5.Lookup(-843726985));
        names.Add(StringTable5.Lookup(-843727101));
        names.Add(StringTable5.Lookup(-843727075));
        base.ListProperties(names);
    }
}
