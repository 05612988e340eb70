/*
 * Groups SegmentNode entries into one band and keeps its bounding box (Top, Bottom, Left, Right)
 * and width metrics up to date as entries, Block waves and ExtentGroup markers are added. Edge
 * positions come from the band's own fields unless one of the four anchors (RightAnchor,
 * TopAnchor, LeftAnchor, BottomAnchor) is set, in which case the anchor's value wins. Bands link
 * to neighbours through PreviousNode/NextNode and BelowNode/AboveNode, and Merge folds another
 * band into this one by combining entries, waves, bounds, metrics, anchors and links in a fixed
 * order. Numeric ids map to fields and methods through switch-based setters, getters and
 * InvokeMethod.
 */
using System;

internal sealed partial class PriceBand : NodeBase3
{
    /// <summary>
    /// Filled once by the static constructor. ColumnLabel picks single characters from it by
    /// position.
    /// </summary>
    public static string LetterSet;
    public int Ordinal;
    /// <summary>
    /// Vertical neighbour link, paired with AboveNode. Merge keeps the pair consistent by pointing
    /// the new BelowNode's AboveNode back at this band. InitializeCollections clears both links.
    /// </summary>
    public PriceBand BelowNode;
    /// <summary>
    /// Horizontal neighbour link, paired with NextNode. ApplyPeerShift reads it to decide whether a
    /// peer may widen BaseWidth, and Merge rewires it when the other band lies further along Left.
    /// </summary>
    public PriceBand PreviousNode;
    public PriceBand NextNode;
    public PriceBand AboveNode;
    public int Position;
    public int ParentIndex;
    public int Group;
    /// <summary>
    /// Block list. ResetDefaults does not assign it, so it can be null until set through the
    /// id-keyed setter. AddWave appends to it and updates MaxGap.
    /// </summary>
    public ElementList3<object> Waves;
    /// <summary>
    /// These three flags are only raised by AddEntry, from an entry's HasLetters, apfe and
    /// HasDigits. Adding more entries never lowers them.
    /// </summary>
    public bool HasLeftMark;
    public bool HasRightMark;
    public bool HasCenterMark;
    /// <summary>
    /// ExtentGroup list. ResetDefaults gives it a fresh empty list, so the marker getters can read
    /// its count directly.
    /// </summary>
    public ElementList3<object> Markers;
    public int Bucket;
    public bool IsPinned;
    public bool IsFlat;
    public Checks Style;
    public FormatSet Palette;
    public Alignment6 StartKind;
    public Alignment6 EndKind;
    /// <summary>
    /// Null after ResetDefaults; TakeSnapshot fills it with a clone of the range list.
    /// </summary>
    public ElementList3<object> Snapshot;
    public int Stage;
    public int Scale;
    public int Sequence;
    /// <summary>
    /// Set by AddEntry and cleared by RefreshLabel. GetLabel uses it to rebuild Label lazily.
    /// </summary>
    public bool IsDirty;
    /// <summary>
    /// -1 is the unset value that IsNoSlope tests for. ComputeCachedSize adds it to Left, so the
    /// sentinel enters that sum unchanged.
    /// </summary>
    public double SpanLength;
    /// <summary>
    /// Fallback used by GetEffectiveExtra when ExtraWidth is zero or too large.
    /// </summary>
    public double BaseWidth;
    public double MarginAbove;
    /// <summary>
    /// Only used by GetEffectiveExtra when it is nonzero and below twice BaseWidth. Overlaps reads
    /// it raw.
    /// </summary>
    public double ExtraWidth;
    public BindingInfo Binding;
    /// <summary>
    /// -1 marks "not yet computed" for GetCachedSize. Merge overwrites it directly with a fresh
    /// value.
    /// </summary>
    public double CachedSize;
    /// <summary>
    /// Largest value of "previous last wave Bottom minus new wave Top" seen by AddWave. It starts
    /// at 0 and AddWave only raises it.
    /// </summary>
    public double MaxGap;
    /// <summary>
    /// Largest ComputeWidth of any entry passed to CopyBoundsFrom or AddEntry. Merge raises it from
    /// a non-flat other band.
    /// </summary>
    public double PeakHeight;
    /// <summary>
    /// Maximum of CombinedSpanY over every entry added after the first one.
    /// </summary>
    public double MaxExtent;
    /// <summary>
    /// Fallback width for GetInsetWidth. ApplyPeerShift sets it to the distance from Right to a
    /// peer's Right.
    /// </summary>
    public double Inset;
    /// <summary>
    /// Rebuilt from scratch by RebuildSummary each time an entry is added.
    /// </summary>
    public string Summary;
    public bool IsLocked;
    public string Caption;
    public bool IsSkipped;
    public int PageIndex;
    /// <summary>
    /// Distinct from Scale: GetLevel/SetLevel read and write Scale, while this field is only
    /// reached through the id-keyed members. BuildDescription prints both.
    /// </summary>
    public int Level;
    public bool IsAnchored;
    /// <summary>
    /// Defaults to 1 in ResetDefaults.
    /// </summary>
    public int Weight;
    public int Variant;
    public string Label;

    /// <summary>
    /// Runs once before first use of the type, so LetterSet is ready before any ColumnLabel call.
    /// </summary>
    static PriceBand()
    {
        LetterSet = StringTable5.Lookup(-844306374);
    }

    /// <summary>
    /// Passes a default BaseArgs to the base, then puts every field this class owns into its
    /// starting state.
    /// </summary>
    public PriceBand()
        : base(default(BaseArgs))
    {
        ResetDefaults(this);
    }

    /// <summary>
    /// Assignments run in two groups with eoom(band) between them. Anything eoom sets among the
    /// later fields (links, Group, Position, Label, flags, Markers, Style, kinds, Snapshot) is
    /// overwritten afterwards, while the earlier metrics keep whatever eoom leaves.
    /// </summary>
    protected static void ResetDefaults(PriceBand band)
    {
        band.Label = string.Empty;
        band.Variant = 0;
        band.Weight = 1;
        band.IsAnchored = false;
        // Level and PageIndex start at -1, while Weight and Scale start at 1.
        band.Level = -1;
        band.PageIndex = -1;
        band.IsSkipped = false;
        band.IsLocked = false;
        band.Summary = string.Empty;
        band.Inset = 0.0;
        band.MaxExtent = 0.0;
        band.PeakHeight = 0.0;
        band.MaxGap = 0.0;
        // These two -1 values are the sentinels tested by GetCachedSize and IsNoSlope.
        band.CachedSize = -1.0;
        band.ExtraWidth = 0.0;
        band.MarginAbove = 0.0;
        band.BaseWidth = 0.0;
        band.SpanLength = -1.0;
        band.IsDirty = false;
        band.Sequence = 0;
        band.Scale = 1;

        // Placed after the metric defaults so it sees them already reset.
        eoom(band);

        band.PreviousNode = null;
        band.NextNode = null;
        band.AboveNode = null;
        band.BelowNode = null;
        band.Group = 0;
        band.Position = 0;
        // ParentIndex uses -1 as its starting value, unlike Group and Position, which start at 0.
        band.ParentIndex = -1;
        band.Label = string.Empty;
        band.IsPinned = false;
        // Caption is the only field here seeded from the string table rather than a literal.
        band.Caption = StringTable5.Lookup(-844121881);
        band.IsFlat = false;
        band.HasLeftMark = false;
        band.HasRightMark = false;
        band.HasCenterMark = false;
        // A new list per reset, so bands never start out sharing a marker list.
        band.Markers = new ElementList3<object>();
        band.Style = null;
        // Both kinds start at the same Alignment6 member. CreateSerializedState pairs the
        // StartKind id with a different member.
        band.StartKind = Alignment6.ftxi;
        band.EndKind = Alignment6.ftxi;
        band.Snapshot = null;
    }

    /// <summary>
    /// Indexes up to 25 return one character of LetterSet at that position. Larger indexes build a
    /// prefix from index/26 - 1 and recurse on index % 26. Trace: index 25 gives 25/25.0 = 1.0, so
    /// one character at position 25. Index 27 gives floor(27/26.0 - 1) = 0, so the character at 0
    /// followed by ColumnLabel(1). Index 26 also takes the second branch, giving the character at 0
    /// followed by ColumnLabel(0).
    /// </summary>
    public static string ColumnLabel(int index)
    {
        if (index / 25.0 <= 1.0)
        {
            return TextHelper.Substring(LetterSet, index, new Tolerance<int>(1, true));
        }

        // The recursion only handles the remainder 0..25, so the result has at most two parts per
        // level. The prefix is a single character taken at the floored position.
        return ValueConverter2.cqab(TextHelper.Substring(LetterSet, (int) Math.Floor((double) (index / 26.0 - 1.0)), new Tolerance<int>(1, true)), ColumnLabel(index % 26));
    }

    /// <summary>
    /// Builds a DataBuffer from parallel arrays. The six ids line up by position with the six
    /// values, so id 345866559 (the StartKind id in the setters) gets Alignment6.None2 and id
    /// 725387117 (EndKind) gets Alignment6.ftxi. A second array of five ids is passed with a
    /// five-element array of zeros.
    /// </summary>
    public static object CreateSerializedState()
    {
        object first = awrk();
        object second = awri();
        ColorSpec color = ColorSpec.CreateNamed();
        return new DataBuffer(new int[]
            {
                345866559, 553284340, 725387117, 1372334274, 1842566773, 1959331973
            },
            new object[]
            {
                Alignment6.None2, false, Alignment6.ftxi, first, color, second
            }, new int[]
            {
                197336739, 784334438, 1533054011, 1636532260, 1955610050
            }, new double[5]);
    }

    public double GetMaxGap()
    {
        return MaxGap;
    }

    /// <summary>
    /// Tries sources in a fixed order: first wave, then first entry, then, for a header-only band,
    /// ComputeSpan, and otherwise 0. Because ComputeSpan is only reached when IsHeaderOnly is true,
    /// CollectFlaggedItems returns a list there rather than null.
    /// </summary>
    public double GetChildWidth()
    {
        if (GetFirstWave() != null)
        {
            return GetFirstWave().__n075407b7edde781406566adf();
        }

        if (GetFirstEntry() != null)
        {
            return GetFirstEntry().__n075407b7edde781406566adf();
        }

        return (IsHeaderOnly()) ? ComputeSpan() : 0.0;
    }

    /// <summary>
    /// Takes the largest Top and the smallest Bottom among the owners of header entries and returns
    /// their difference. Trace: owners with Top/Bottom of 10/2 and 12/4 give top 12 and bottom 2,
    /// so the result is 10. With no items the loop body never runs and the result is 0.
    /// </summary>
    public double ComputeSpan()
    {
        double top = 0.0;
        double bottom = 0.0;
        int index = 0;

        ElementList3<object> items = CollectFlaggedItems();
        while (index < items.eviz)
        {
            ChangeEvent item = (ChangeEvent) items[index];
            // index is read before it is incremented, so position is 0 only on the first pass;
            // that pass seeds top and bottom instead of comparing against the 0.0 starting values.
            int position = index++;
            if (position == 0)
            {
                top = item.Top;
                bottom = item.Bottom;
            }
            else
            {
                top = Math.Max(item.Top, top);
                bottom = Math.Min(item.Bottom, bottom);
            }
        }

        return top - bottom;
    }

    /// <summary>
    /// The null test in the loop condition makes a band that is not header-only return false
    /// instead of iterating.
    /// </summary>
    public bool HasActiveSample()
    {
        int index = 0;

        for (ElementList3<object> items = CollectFlaggedItems(); items != null && index < items.eviz; ++index)
        {
            ChangeEvent item = (ChangeEvent) items[index];
            if (item.calk)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same walk as HasActiveSample, but tests each item's call flag.
    /// </summary>
    public bool HasCallSample()
    {
        int index = 0;

        for (ElementList3<object> items = CollectFlaggedItems(); items != null && index < items.eviz; ++index)
        {
            ChangeEvent item = (ChangeEvent) items[index];
            if (item.call)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Null-safe on both a missing Waves list and an empty one.
    /// </summary>
    public Block GetLastWave()
    {
        if (Waves != null && Waves.eviz > 0)
        {
            return (Block) Waves[Waves.eviz - 1];
        }

        return null;
    }

    public SegmentNode GetFirstEntry()
    {
        return (SegmentNode) eool[0];
    }

    public SegmentNode GetLastEntry()
    {
        return (SegmentNode) eool[eool.eviz - 1];
    }

    /// <summary>
    /// Returns null for an empty list.
    /// </summary>
    public Block GetFirstWave()
    {
        return (Waves.eviz > 0) ? (Block) Waves[0] : null;
    }

    /// <summary>
    /// Both marker getters return null when Markers is empty.
    /// </summary>
    public ExtentGroup GetLastMarker()
    {
        return (Markers.eviz > 0) ? (ExtentGroup) Markers[Markers.eviz - 1] : null;
    }

    public ExtentGroup GetFirstMarker()
    {
        return (Markers.eviz > 0) ? (ExtentGroup) Markers[0] : null;
    }

    /// <summary>
    /// The result's Left comes from GetRightEdge, which is built on Left, and its Right comes from
    /// GetLeftEdge, which is built on Right. Each side therefore keeps the base of its own field,
    /// with anchors and widths applied. Top and Bottom are copied unchanged.
    /// </summary>
    public RangeNode3 ToBounds()
    {
        RangeNode3 bounds = new RangeNode3();
        bounds.Top = Top;
        bounds.Left = GetRightEdge();
        bounds.Bottom = Bottom;
        bounds.Right = GetLeftEdge();
        return bounds;
    }

    /// <summary>
    /// Without anchors this is (Left + GetEffectiveExtra()) - (Right - GetInsetWidth()). Trace:
    /// Left 100, effective extra 20, Right 40, inset width 5 gives 120 - 35 = 85.
    /// </summary>
    public double GetExtentDifference()
    {
        return GetRightEdge() - GetLeftEdge();
    }

    /// <summary>
    /// A RightAnchor, when present, overrides the computed value entirely. Otherwise the edge is
    /// Right pulled in by GetInsetWidth.
    /// </summary>
    public double GetLeftEdge()
    {
        if (HasRightAnchor())
        {
            return RightAnchor.lowerBound;
        }

        return Right - GetInsetWidth();
    }

    /// <summary>
    /// A TopAnchor overrides; otherwise the edge is Left pushed out by GetEffectiveExtra.
    /// SetAltRange creates that anchor and sets ExtraWidth to match.
    /// </summary>
    public double GetRightEdge()
    {
        double edge = 0.0;
        if (HasTopAnchor())
        {
            edge = TopAnchor.lowerBound;
        }
        else
        {
            edge = Left + GetEffectiveExtra();
        }

        return edge;
    }

    /// <summary>
    /// The layout is queried with the two ranges in reverse argument order. When any element
    /// matches, a new RightAnchor is built from the element FindMaxByX returns: lowerBound is read
    /// as a number and efrc as text, both by looked-up keys. When nothing matches, RightAnchor is
    /// cleared, so GetLeftEdge and GetLeftWidth fall back to Right-based values. The matches are
    /// returned either way.
    /// </summary>
    public ElementList3<object> ResolveRange(RangeNode3 first, RangeNode3 second, IntervalLayout layout)
    {
        ElementList3<object> matches = layout.SelectWithinSpan(second, first, false);
        if (matches.eviz > 0)
        {
            RightAnchor = new SaveState();
            object farthest = IntervalLayout.FindMaxByX(matches);
            RightAnchor.lowerBound = ValueConverter2.cpzd(farthest, StringTable5.Lookup(-844174610), 847852583, true);
            RightAnchor.efrc = ValueConverter2.cpzx(ValueConverter2.cpzc(farthest, StringTable5.Lookup(-844749415), 1247572323, true));
        }
        else
        {
            RightAnchor = null;
        }

        return matches;
    }

    public bool GetIsAnchored()
    {
        return IsAnchored;
    }

    public bool SetIsAnchored(bool value)
    {
        IsAnchored = value;
        return value;
    }

    public BindingInfo GetBinding()
    {
        return Binding;
    }

    /// <summary>
    /// Returns null when no binding is set.
    /// </summary>
    public Staff GetBoundTarget()
    {
        return (Binding != null) ? Binding.foad : null;
    }

    /// <summary>
    /// Returns the value it stored, so the call can be chained. The other Set methods here follow
    /// the same pattern.
    /// </summary>
    public BindingInfo SetBinding(BindingInfo value)
    {
        Binding = value;
        return value;
    }

    /// <summary>
    /// Copies only Right, Left, BaseWidth, Inset, PeakHeight and the anchored flag. Top, Bottom,
    /// entries, waves, links and anchors stay as the constructor leaves them.
    /// </summary>
    public PriceBand Duplicate()
    {
        PriceBand copy = new PriceBand();
        copy.Right = Right;
        copy.Left = Left;
        copy.BaseWidth = BaseWidth;
        copy.Inset = Inset;
        copy.PeakHeight = PeakHeight;
        copy.SetIsAnchored(GetIsAnchored());
        return copy;
    }

    /// <summary>
    /// Seeds the band's box from a single entry. PeakHeight takes that entry's ComputeWidth rather
    /// than a height derived from Top and Bottom.
    /// </summary>
    public void CopyBoundsFrom(SegmentNode entry)
    {
        Right = entry.Right;
        Bottom = entry.Bottom;
        Top = entry.Top;
        Left = entry.Left;
        PeakHeight = entry.ComputeWidth();
    }

    /// <summary>
    /// Sets the entry's Info back-reference and marks the label dirty. The first entry seeds the
    /// box and is locked; later entries widen it. Top and Left keep the larger value, Bottom and
    /// Right the smaller. Trace: band Top 50, Bottom 10, Left 80, Right 20 plus entry Top 60,
    /// Bottom 15, Left 70, Right 5 gives Top 60, Bottom 10, Left 80, Right 5.
    /// </summary>
    public void AddEntry(SegmentNode entry)
    {
        entry.Info = this;
        IsDirty = true;
        if (entry.HasLetters)
        {
            HasLeftMark = true;
        }

        if (entry.apfe)
        {
            HasRightMark = true;
        }

        if (entry.HasDigits)
        {
            HasCenterMark = true;
        }

        // The count is read before the entry is appended below, so zero here means this is the
        // first entry.
        if (eool.eviz == 0)
        {
            CopyBoundsFrom(entry);
            entry.SetLocked(true);
        }
        else
        {
            // Computed before the box is widened, so CombinedSpanY runs against the band as it
            // stood before this entry.
            MaxExtent = Math.Max(MaxExtent, CombinedSpanY(entry));
            if (Top < entry.Top)
            {
                Top = entry.Top;
            }

            if (Bottom > entry.Bottom)
            {
                Bottom = entry.Bottom;
            }

            if (Right > entry.Right)
            {
                Right = entry.Right;
            }

            if (Left < entry.Left)
            {
                Left = entry.Left;
            }

            if (PeakHeight < entry.ComputeWidth())
            {
                PeakHeight = entry.ComputeWidth();
            }
        }

        // An active entry anchors the band. Nothing in AddEntry clears the flag again.
        if (entry.GetActive())
        {
            SetIsAnchored(true);
        }

        // Appended after the bound updates, then RebuildSummary re-sorts and rebuilds Summary so
        // it includes this entry.
        eool.Add(entry);
        RebuildSummary();
    }

    /// <summary>
    /// SortStartList runs first so Summary follows the sorted order. Summary is cleared and rebuilt
    /// by folding each entry's GetText into it with ValueConverter2.cqab, in list order.
    /// </summary>
    public void RebuildSummary()
    {
        SortStartList();
        Summary = string.Empty;
        int index = 0;

        for (ElementList3<object> entries = eool; index < entries.eviz; ++index)
        {
            SegmentNode entry = (SegmentNode) entries[index];
            Summary = ValueConverter2.cqab(Summary, entry.GetText());
        }
    }

    /// <summary>
    /// True only while SpanLength still holds exactly the -1 set by ResetDefaults, or has been set
    /// back to -1.
    /// </summary>
    public bool IsNoSlope()
    {
        return GetSpanLength() == -1.0;
    }

    /// <summary>
    /// Looks for range objects that are the same instance in both bands' range lists. For each such
    /// range it inspects the band in range.Info, skipping it when it is the same band just checked.
    /// Returns true as soon as that band lies within the limits: its Right at or below right and
    /// its Left at or above left. Returns false when either list is null or no shared range
    /// qualifies.
    /// </summary>
    public bool SharesEdgeWith(PriceBand other, double right, double left)
    {
        if (__n3c8827f9d3abf6c3516ecde4() != null && other.__n3c8827f9d3abf6c3516ecde4() != null)
        {
            PriceBand current = null;
            int index = 0;

            for (ElementList3<object> ranges = __n3c8827f9d3abf6c3516ecde4(); index < ranges.eviz; ++index)
            {
                RangeNode3 range = (RangeNode3) ranges[index];
                int otherIndex = 0;

                for (ElementList3<object> otherRanges = other.__n3c8827f9d3abf6c3516ecde4(); otherIndex < otherRanges.eviz; ++otherIndex)
                {
                    RangeNode3 otherRange = (RangeNode3) otherRanges[otherIndex];
                    // Reference comparison: equal-valued but separate RangeNode3 objects do not
                    // count as shared.
                    if ((object) range == (object) otherRange && (object) current != (object) range.Info)
                    {
                        current = range.Info;
                        if (current != null && current.Right <= right && current.Left >= left)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    public int GetWeight()
    {
        return Weight;
    }

    public int SetWeight(int value)
    {
        Weight = value;
        return value;
    }

    public bool GetIsLocked()
    {
        return IsLocked;
    }

    /// <summary>
    /// False when no binding is set.
    /// </summary>
    public bool HasBindingFlag()
    {
        return (Binding != null) ? Binding.foaa : false;
    }

    public bool IsNotFlat()
    {
        return !IsFlat;
    }

    /// <summary>
    /// Walks entries in order and stops at the first decisive one. A header entry without style
    /// returns true, and any entry with non-empty text returns false. A header that has style and
    /// empty text is passed over. Trace: an empty-text plain entry followed by an unstyled header
    /// gives true; a styled header with text "x" first gives false. An empty list gives false.
    /// </summary>
    public bool IsHeaderOnly()
    {
        int index = 0;

        for (ElementList3<object> entries = eool; index < entries.eviz; ++index)
        {
            SegmentNode entry = (SegmentNode) entries[index];
            if (entry.IsHeader)
            {
                // Checked before the text test, so an unstyled header returns true even when it
                // has text.
                if (!entry.HasStyle())
                {
                    return true;
                }
            }

            if (entry.GetText() != string.Empty)
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// False for zero or several entries; only a lone entry's IsSuppressed counts.
    /// </summary>
    public bool HasSingleSuppressedEntry()
    {
        return (eool.eviz == 1) ? ((SegmentNode) eool[0]).IsSuppressed : false;
    }

    /// <summary>
    /// This returns null, not an empty list, when the band is not header-only. ComputeSpan
    /// depends on a non-null result.
    /// </summary>
    public ElementList3<object> CollectFlaggedItems()
    {
        if (IsHeaderOnly())
        {
            ElementList3<object> items = new ElementList3<object>();
            int index = 0;

            for (ElementList3<object> entries = eool; index < entries.eviz; ++index)
            {
                SegmentNode entry = (SegmentNode) entries[index];
                if (entry.IsHeader)
                {
                    items.Add(entry.Owner);
                }
            }

            return items;
        }
        else
        {
            return null;
        }
    }

    public bool SetIsLocked(bool value)
    {
        IsLocked = value;
        return value;
    }

    /// <summary>
    /// Reads Scale, not the Level field.
    /// </summary>
    public int GetLevel()
    {
        return Scale;
    }

    /// <summary>
    /// Writes Scale. InitializeCollections and Merge change the level only through this setter.
    /// </summary>
    public int SetLevel(int value)
    {
        Scale = value;
        return value;
    }

    public double GetSpanLength()
    {
        return SpanLength;
    }

    public double GetExtraWidth()
    {
        return ExtraWidth;
    }

    public double SetExtraWidth(double value)
    {
        ExtraWidth = value;
        return value;
    }

    /// <summary>
    /// Distance from Right to the RightAnchor's lowerBound, or 0 when there is no anchor.
    /// GetInsetWidth treats 0 as "use Inset".
    /// </summary>
    public double GetLeftWidth()
    {
        return (HasRightAnchor()) ? Right - RightAnchor.lowerBound : 0.0;
    }

    /// <summary>
    /// Distance from Top to the LeftAnchor's efrg, or 0 without that anchor.
    /// </summary>
    public double GetLowerGap()
    {
        return (HasLeftAnchor()) ? LeftAnchor.efrg - Top : 0.0;
    }

    /// <summary>
    /// Distance from the BottomAnchor's efrg up to Bottom, or 0 without that anchor.
    /// </summary>
    public double GetUpperGap()
    {
        return (HasBottomAnchor()) ? Bottom - BottomAnchor.efrg : 0.0;
    }

    public double SetBaseWidth(double value)
    {
        BaseWidth = value;
        return value;
    }

    /// <summary>
    /// Stores value, but returns something else: the distance from Left to the largest range Left
    /// found in any entry's range list that lies above Left and no higher than Left + SpanLength.
    /// Trace: Left 100, value 30, range lefts 110, 125, 140 give limit 130 and best 125, so 25 is
    /// returned. With no qualifying range it returns 0. A value of 0 returns at once.
    /// </summary>
    public double SetSpanLength(double value)
    {
        SpanLength = value;
        if (value == 0.0)
        {
            return value;
        }
        else
        {
            double limit = Left + SpanLength;
            // best starts at Left, and the test is strict, so ranges at or below Left never count.
            double best = Left;
            int index = 0;

            for (ElementList3<object> entries = eool; index < entries.eviz; index++)
            {
                SegmentNode entry = (SegmentNode) entries[index];
                int rangeIndex = 0;

                for (ElementList3<object> ranges = entry.__n3c8827f9d3abf6c3516ecde4(); rangeIndex < ranges.eviz; ++rangeIndex)
                {
                    RangeNode3 range = (RangeNode3) ranges[rangeIndex];
                    if (range.Left <= limit && range.Left > best)
                    {
                        best = range.Left;
                    }
                }
            }

            return best - Left;
        }
    }

    public double GetMarginAbove()
    {
        return MarginAbove;
    }

    public double GetPeakHeight()
    {
        return PeakHeight;
    }

    public double GetMaxExtent()
    {
        return MaxExtent;
    }

    public double SetMarginAbove(double value)
    {
        MarginAbove = value;
        return value;
    }

    /// <summary>
    /// Uses GetLeftWidth when it is nonzero and below twice Inset, otherwise Inset. Trace with
    /// Inset 5: left width 8 gives 8, 12 gives 5, 0 gives 5. A negative left width also passes the
    /// test.
    /// </summary>
    public double GetInsetWidth()
    {
        return (GetLeftWidth() != 0.0 && GetLeftWidth() < Inset * 2.0) ? GetLeftWidth() : Inset;
    }

    /// <summary>
    /// The loop ends only once Markers.eviz reaches zero, so each evjj call has to shrink the list
    /// for this to return.
    /// </summary>
    public void PruneMarkers()
    {
        while (Markers.eviz > 0)
        {
            ExtentGroup marker = (ExtentGroup) Markers.evjj().ctdp;
        }
    }

    /// <summary>
    /// Same rule as GetInsetWidth, for the other side. With BaseWidth 10, ExtraWidth 15 gives 15,
    /// while 25 or 0 gives 10.
    /// </summary>
    public double GetEffectiveExtra()
    {
        return (ExtraWidth != 0.0 && ExtraWidth < BaseWidth * 2.0) ? ExtraWidth : BaseWidth;
    }

    public double SetInset(double value)
    {
        Inset = value;
        return value;
    }

    /// <summary>
    /// Computes on first read after a reset and reuses the value afterwards. Changes to Right,
    /// Left, MarginAbove or SpanLength do not refresh it; only Merge or a direct assignment does.
    /// </summary>
    public double GetCachedSize()
    {
        if (CachedSize == -1.0)
        {
            CachedSize = ComputeCachedSize();
        }

        return CachedSize;
    }

    /// <summary>
    /// (Left + SpanLength) - (Right - MarginAbove). Trace: Left 100, SpanLength 30, Right 40,
    /// MarginAbove 5 gives 130 - 35 = 95.
    /// </summary>
    public double ComputeCachedSize()
    {
        double start = Right - MarginAbove;
        double end = Left + SpanLength;
        return end - start;
    }

    public string GetCaption()
    {
        return Caption;
    }

    /// <summary>
    /// Compares the intervals from Right - GetLeftWidth() to Left + ExtraWidth on both bands. It
    /// uses the raw ExtraWidth, not GetEffectiveExtra, so a zero ExtraWidth leaves that end at
    /// Left.
    /// </summary>
    public bool Overlaps(PriceBand other)
    {
        double start = Right - GetLeftWidth();
        return RangeNode3.RangesOverlap(start, Left + GetExtraWidth(), other.Right - other.GetLeftWidth(),
            other.Left + other.GetExtraWidth());
    }

    public string SetCaption(string value)
    {
        Caption = value;
        return value;
    }

    /// <summary>
    /// Rebuilds Label through the formatter and clears IsDirty, so GetLabel skips the rebuild until
    /// the next AddEntry.
    /// </summary>
    public void RefreshLabel(bool useBinding)
    {
        Label = Formatter2.ftxr(CompareOptions2.dsma, this, useBinding);
        IsDirty = false;
    }

    /// <summary>
    /// The rebuild passes the binding flag, so the label's form can depend on whether a binding is
    /// present and flagged.
    /// </summary>
    public string GetLabel()
    {
        if (IsDirty)
        {
            RefreshLabel(HasBindingFlag());
        }

        return Label;
    }

    public string GetSummary()
    {
        return Summary;
    }

    public string SetLabel(string value)
    {
        Label = value;
        return value;
    }

    /// <summary>
    /// True when any of the four anchors is present.
    /// </summary>
    public bool HasAnyEdge()
    {
        return HasBottomAnchor() || HasRightAnchor() || HasTopAnchor() || HasLeftAnchor();
    }

    /// <summary>
    /// Each item in this band's range list is treated as a PriceBand peer. Only peers whose binding
    /// yields target are passed to ApplyPeerShift, in list order. Each shift can change BaseWidth
    /// or Inset, which changes the thresholds used for later peers.
    /// </summary>
    public void ApplyPeerShifts(int target, bool sameGroup)
    {
        int index = 0;

        for (ElementList3<object> ranges = __n3c8827f9d3abf6c3516ecde4(); index < ranges.eviz; ++index)
        {
            RangeNode3 range = (RangeNode3) ranges[index];
            PriceBand peer = (PriceBand) (object) range;
            if (peer.GetBinding().__nf64aad06837852f05a96caee() == target)
            {
                ApplyPeerShift(peer, sameGroup);
            }
        }
    }

    /// <summary>
    /// Skipped peers are ignored. BaseWidth shrinks to reach a peer whose Left lies strictly
    /// between Left + GetEffectiveExtra() and Left + SpanLength, provided there is no PreviousNode
    /// or PreviousNode does not overlap the peer vertically. Trace: Left 100, effective extra 10,
    /// SpanLength 50, peer Left 130 gives BaseWidth 30.
    /// </summary>
    public void ApplyPeerShift(PriceBand peer, bool sameGroup)
    {
        if (!peer.IsSkipped)
        {
            if (peer.Left > Left + GetEffectiveExtra() && peer.Left < Left + GetSpanLength())
            {
                bool separated = PreviousNode != null && !PreviousNode.IsOverlappingY(peer);
                if (PreviousNode == null || separated)
                {
                    SetBaseWidth(peer.Left - Left);
                }
            }

            // && binds tighter than ||, so the alternative to peer.Right > GetRightBound() needs
            // MarginAbove to be zero, the same Group and sameGroup all at once. Trace: Right 40,
            // inset width 5 gives inner right 35; MarginAbove 10 gives right bound 30; a peer
            // Right of 32 sets Inset to 8.
            if (peer.Right < GetInnerRight() && (peer.Right > GetRightBound() || GetMarginAbove() == 0.0 && peer.Group == Group && sameGroup))
            {
                SetInset(Right - peer.Right);
            }
        }
    }

    /// <summary>
    /// Right pulled in by GetInsetWidth, the same value GetLeftEdge uses without a RightAnchor.
    /// </summary>
    public double GetInnerRight()
    {
        return Right - GetInsetWidth();
    }

    /// <summary>
    /// The gap is measured against the last wave before the new one is appended. Trace: last Bottom
    /// 50, new Top 45 gives a candidate of 5, kept only if it beats MaxGap. The first wave sets no
    /// gap.
    /// </summary>
    public void AddWave(Block wave)
    {
        if (Waves.eviz > 0)
        {
            MaxGap = Math.Max(GetLastWave().Bottom - wave.Top, MaxGap);
        }

        Waves.Add(wave);
    }

    /// <summary>
    /// Right pulled in by MarginAbove; ApplyPeerShift uses it as the lower threshold for a peer's
    /// Right.
    /// </summary>
    public double GetRightBound()
    {
        return Right - GetMarginAbove();
    }

    /// <summary>
    /// Compares the band fields against other's and copies a matching coordinate of other's index
    /// box into this one's. The mapping is Top to SetLeft, Bottom to SetTop, Left to SetRight and
    /// Right to SetBottom. Depth is reset to 0 whatever the comparisons give. Merge calls this
    /// before MergeMetrics changes the band fields, so the comparisons use pre-merge values.
    /// </summary>
    public void MergeRanges(PriceBand other)
    {
        if (Top < other.Top)
        {
            GetIndex()
                .SetLeft(other.GetIndex().GetLeft());
        }

        if (Bottom > other.Bottom)
        {
            GetIndex()
                .SetTop(other.GetIndex().GetTop());
        }

        if (Left < other.Left)
        {
            GetIndex()
                .SetRight(other.GetIndex().GetRight());
        }

        if (Right > other.Right)
        {
            GetIndex()
                .SetBottom(other.GetIndex().GetBottom());
        }

        GetIndex().SetDepth(0);
    }

    /// <summary>
    /// A flat band takes other's Markers, Waves and entry list wholesale. A non-flat band
    /// concatenates entries and feeds each of other's waves through AddWave, so MaxGap accounts for
    /// the joins. Merge calls this before updating IsFlat, so the branch follows this band's
    /// flatness before the merge.
    /// </summary>
    public void CopyFrom(PriceBand other)
    {
        if (IsFlat)
        {
            Markers = other.Markers;
            Waves = other.Waves;
            eool = other.eool;
        }
        else
        {
            eool = eool.Concat(other.eool);
            if (Waves != null && other.Waves != null)
            {
                int index = 0;

                for (ElementList3<object> waves = other.Waves; index < waves.eviz; ++index)
                {
                    Block wave = (Block) waves[index];
                    AddWave(wave);
                }
            }

            Markers.eviz.ToString();
        }
    }

    /// <summary>
    /// Adds each of other's ranges that is not already in this band's list by reference, keeping
    /// the order in which they appear in other. The index box's mode is raised by one per added
    /// range, so it counts additions. Each check scans the whole list, so cost grows with the
    /// product of both list sizes.
    /// </summary>
    public void AppendMissingEntries(PriceBand other)
    {
        int index;
        bool found = false;
        int otherIndex = 0;

        for (ElementList3<object> otherRanges = other.__n3c8827f9d3abf6c3516ecde4(); otherIndex < otherRanges.eviz; ++otherIndex)
        {
            RangeNode3 otherRange = (RangeNode3) otherRanges[otherIndex];
            found = false;
            index = 0;

            for (ElementList3<object> ranges = __n3c8827f9d3abf6c3516ecde4(); index < ranges.eviz; ++index)
            {
                RangeNode3 range = (RangeNode3) ranges[index];
                if ((object) otherRange == (object) range)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                __n3c8827f9d3abf6c3516ecde4().Add(otherRange);
                BoundingBox7 bounds = GetIndex();
                bounds.SetMode(bounds.GetMode() + 1);
            }
        }
    }

    /// <summary>
    /// A non-flat band keeps its metrics when the other is flat. A flat band receiving a non-flat
    /// one adopts the other's box and ends with its BaseWidth, SpanLength, Inset and MarginAbove.
    /// When both have the same flatness, widths come from other only when it lies further in Left,
    /// and inset and margin only when it lies further in Right. The box then takes the larger Top
    /// and Left and the smaller Bottom and Right.
    /// </summary>
    public void MergeMetrics(PriceBand other)
    {
        if (IsNotFlat() && other.IsFlat)
        {
            return;
        }
        else if (IsFlat && other.IsNotFlat())
        {
            Right = other.Right;
            Left = other.Left;
            Top = other.Top;
            Bottom = other.Bottom;
            if (Left < other.Left)
            {
                if (PreviousNode != null)
                {
                    Inset = other.Right - PreviousNode.Left;
                }
            }
            else
            {
                Inset = other.Inset;
            }

            BaseWidth = other.BaseWidth;
            SpanLength = other.SpanLength;
            Inset = other.Inset;
            MarginAbove = other.MarginAbove;
        }
        else
        {
            // Trace for the same-flatness case: this Left 80 and Right 20 against other Left 90
            // and Right 10 takes both metric pairs from other, then sets Left 90 and Right 10.
            if (Left < other.Left)
            {
                BaseWidth = other.BaseWidth;
                SpanLength = other.SpanLength;
            }

            if (Right > other.Right)
            {
                Inset = other.Inset;
                MarginAbove = other.MarginAbove;
            }

            Top = Math.Max(Top, other.Top);
            Bottom = Math.Min(Bottom, other.Bottom);
            Right = Math.Min(Right, other.Right);
            Left = Math.Max(Left, other.Left);
        }
    }

    /// <summary>
    /// Merge order matters. CopyFrom runs before flatness changes, and MergeRanges reads the
    /// pre-merge bounds. Anchor and link choices compare Left before MergeMetrics moves the box.
    /// CachedSize is recomputed only after all bounds settle.
    /// </summary>
    public void Merge(PriceBand other, Tolerance<bool> notify)
    {
        // When notify's ctdq is false, a fresh Tolerance built with true, true replaces it, so the
        // final notification step uses ctdp from that replacement.
        Tolerance<bool> options = (!notify.ctdq) ? new Tolerance<bool>(true, true) : notify;
        CopyFrom(other);
        // The result is flat only when both bands were flat.
        if (!IsFlat || !other.IsFlat)
        {
            IsFlat = false;
        }

        MergeRanges(other);
        // When other lies further in Left, this band takes other's ExtraWidth (only if other is
        // not flat), its TopAnchor, and its place in the Previous/Next chain. Otherwise only
        // other's RightAnchor is adopted.
        if (Left < other.Left)
        {
            if (other.IsNotFlat())
            {
                ExtraWidth = other.ExtraWidth;
            }

            if (other.HasTopAnchor())
            {
                TopAnchor = other.TopAnchor;
            }

            if (other.NextNode != null)
            {
                other.NextNode.PreviousNode = this;
                NextNode = other.NextNode;
            }
        }
        else if (other.HasRightAnchor())
        {
            RightAnchor = other.RightAnchor;
        }

        // Runs after the branch above, so a missing successor on other clears this band's NextNode
        // even when this band had one.
        if (other.NextNode == null)
        {
            NextNode = null;
        }

        if (!other.IsFlat && PeakHeight < other.PeakHeight)
        {
            PeakHeight = other.PeakHeight;
        }

        MergeMetrics(other);
        AppendMissingEntries(other);
        // On vertical overlap, other's lower neighbour is adopted unless it is this band itself,
        // which would make the band its own neighbour. BottomAnchor is replaced unless both bands
        // have one and this one's efrg is not below other's. When other has none, this band's
        // anchor is cleared as well.
        if (IsOverlappingY(other))
        {
            if ((object) this != (object) other.BelowNode)
            {
                BelowNode = other.BelowNode;
                if (BelowNode != null)
                {
                    BelowNode.AboveNode = this;
                }
            }

            if (!HasBottomAnchor() || !other.HasBottomAnchor() || BottomAnchor.efrg < other.BottomAnchor.efrg)
            {
                BottomAnchor = other.BottomAnchor;
            }
        }

        // Assigned directly rather than through GetCachedSize, so the stored value reflects the
        // merged bounds.
        CachedSize = ComputeCachedSize();
        // When the two bands overlap by 40 percent or less, the level is set to whichever of the
        // two levels DoubleComparer.Larger returns.
        if (OverlapPercentWith(other) <= 40.0)
        {
            SetLevel(DoubleComparer.Larger(GetLevel(), other.GetLevel()));
        }

        // Runs last, after this band has absorbed everything from other.
        if (options.ctdp)
        {
            other.GetBinding().__n4bbdf3244ffd0d442879a6c8().evjs(other);
        }
    }

    /// <summary>
    /// When Waves exists, text is gathered from every wave's entries, wave by wave; otherwise from
    /// this band's own entries. A non-null but empty Waves list gives an empty string even when the
    /// band has entries.
    /// </summary>
    public string GetCombinedLabel()
    {
        string text = string.Empty;
        int index;
        if (Waves != null)
        {
            index = 0;

            for (ElementList3<object> waves = Waves; index < waves.eviz; ++index)
            {
                Block wave = (Block) waves[index];
                int entryIndex = 0;

                for (ElementList3<object> entries = wave.eool; entryIndex < entries.eviz; ++entryIndex)
                {
                    SegmentNode entry = (SegmentNode) entries[entryIndex];
                    text = ValueConverter2.cqab(text, entry.GetText());
                }
            }
        }
        else
        {
            index = 0;

            for (ElementList3<object> entries = eool; index < entries.eviz; ++index)
            {
                SegmentNode entry = (SegmentNode) entries[index];
                text = ValueConverter2.cqab(text, entry.GetText());
            }
        }

        return text;
    }

    /// <summary>
    /// Prefixes the combined label, then appends labelled values in a fixed order: Right, Left,
    /// Top, Bottom, left width, ExtraWidth, PageIndex, Level, inset width, effective extra,
    /// MarginAbove, SpanLength, the index box's bottom, right and depth, GetLevel, Sequence and the
    /// binding flag. Derived values are computed at call time, so this text reflects current
    /// anchors. ToString returns it.
    /// </summary>
    public string BuildDescription()
    {
        string text = ValueConverter2.cqab(StringTable5.Lookup(-843728216), GetCombinedLabel());
        text = ValueConverter2.cqab(text,
            ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(
            ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(
            ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(
            ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(
                StringTable5.Lookup(-843728197),
                ValueConverter2.cpzx(Right)),
                StringTable5.Lookup(-843651849)),
                ValueConverter2.cpzx(Left)),
                StringTable5.Lookup(-844758424)),
                StringTable5.Lookup(-843728064)),
                ValueConverter2.cpzx(Top)),
                StringTable5.Lookup(-843651849)),
                ValueConverter2.cpzx(Bottom)),
                StringTable5.Lookup(-843728042)),
                ValueConverter2.cpzx(GetLeftWidth())),
                StringTable5.Lookup(-843651849)),
                ValueConverter2.cpzx(ExtraWidth)),
                StringTable5.Lookup(-843728038)),
                ValueConverter2.cpzx(PageIndex)),
                StringTable5.Lookup(-843728022)),
                ValueConverter2.cpzx(Level)),
                StringTable5.Lookup(-844753847)),
                StringTable5.Lookup(-843728005)),
                ValueConverter2.cpzx(GetInsetWidth())),
                StringTable5.Lookup(-843651849)),
                ValueConverter2.cpzx(GetEffectiveExtra())),
                StringTable5.Lookup(-843728115)),
                ValueConverter2.cpzx(MarginAbove)),
                StringTable5.Lookup(-843651849)),
                ValueConverter2.cpzx(SpanLength)),
                StringTable5.Lookup(-843728098)),
                ValueConverter2.cpzx(Index.GetBottom())),
                StringTable5.Lookup(-843728096)),
                ValueConverter2.cpzx(Index.GetRight())),
                StringTable5.Lookup(-843728078)),
                ValueConverter2.cpzx(Index.GetDepth())),
                StringTable5.Lookup(-843727932)),
                ValueConverter2.cpzx(GetLevel())),
                StringTable5.Lookup(-843727913)),
                ValueConverter2.cpzx(Sequence)),
                StringTable5.Lookup(-843727911)),
                ObjectFormatter.ggpu(HasBindingFlag())));
        return text;
    }

    /// <summary>
    /// Writes anchor state onto the object from awri, in the order right, top, left and bottom. For
    /// each anchor present, one of three looked-up mode strings is stored under that anchor's key:
    /// efrd takes precedence over efre, and the third string is used when neither is set. The
    /// anchor's efrc text is stored only when HasDefaultLabel is false. The converted results are
    /// discarded; the calls matter for what they write into state.
    /// </summary>
    public object SerializeState()
    {
        object state = awri();
        if (HasRightAnchor())
        {
            if (RightAnchor.efrd)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843736011), 986739594, StringTable5.Lookup(-844740289)));
            }
            else if (RightAnchor.efre)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843736011), 986739594, StringTable5.Lookup(-844700450)));
            }
            else
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843736011), 986739594, StringTable5.Lookup(-844700471)));
            }

            if (!RightAnchor.HasDefaultLabel())
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735867), 17776572, RightAnchor.efrc));
            }
        }

        if (HasTopAnchor())
        {
            if (TopAnchor.efrd)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735851), 2106822613, StringTable5.Lookup(-844740289)));
            }
            else if (TopAnchor.efre)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735851), 2106822613, StringTable5.Lookup(-844700450)));
            }
            else
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735851), 2106822613, StringTable5.Lookup(-844700471)));
            }

            if (!TopAnchor.HasDefaultLabel())
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735836), 1137859591, TopAnchor.efrc));
            }
        }

        if (HasLeftAnchor())
        {
            if (LeftAnchor.efrd)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735821), 731868796, StringTable5.Lookup(-844740289)));
            }
            else if (LeftAnchor.efre)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735821), 731868796, StringTable5.Lookup(-844700450)));
            }
            else
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735821), 731868796, StringTable5.Lookup(-844700471)));
            }

            if (!LeftAnchor.HasDefaultLabel())
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735932), 1910389422, LeftAnchor.efrc));
            }
        }

        if (HasBottomAnchor())
        {
            if (BottomAnchor.efrd)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735915), 1306579494, StringTable5.Lookup(-844740289)));
            }
            else if (BottomAnchor.efre)
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735915), 1306579494, StringTable5.Lookup(-844700450)));
            }
            else
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735915), 1306579494, StringTable5.Lookup(-844700471)));
            }

            if (!BottomAnchor.HasDefaultLabel())
            {
                ValueConverter2.cpzx(ValueConverter2.cpze(state, StringTable5.Lookup(-843735901), 337616472, BottomAnchor.efrc));
            }
        }

        return state;
    }

    /// <summary>
    /// False unless there is exactly one entry, in which case it returns that entry's IsCapped.
    /// </summary>
    public bool HasSingleFlaggedEntry()
    {
        return (eool.eviz == 1) ? ((SegmentNode) eool[0]).IsCapped : false;
    }

    /// <summary>
    /// A flat band returns false without looking. Otherwise every entry of every wave is visited in
    /// order, and previous carries across wave boundaries. The method returns true at the first
    /// consecutive pair where the earlier entry does not match the later one's EnsureValue.
    /// </summary>
    public bool HasGapBetweenWaves()
    {
        if (IsFlat)
        {
            return false;
        }
        else
        {
            SegmentNode previous = null;
            int index = 0;

            for (ElementList3<object> waves = Waves; index < waves.eviz; ++index)
            {
                Block wave = (Block) waves[index];
                int entryIndex = 0;

                for (ElementList3<object> entries = wave.eool; entryIndex < entries.eviz; ++entryIndex)
                {
                    SegmentNode entry = (SegmentNode) entries[entryIndex];
                    if (previous != null && !previous.MatchesValue(entry.EnsureValue()))
                    {
                        return true;
                    }

                    previous = entry;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Mirrors ResolveRange for the other side, reading the same two keys from source into a new
    /// TopAnchor. ExtraWidth becomes lowerBound - Left. Trace: lowerBound 130, Left 100 gives
    /// ExtraWidth 30. GetRightEdge still returns the anchor's 130 directly.
    /// </summary>
    public void SetAltRange(object source)
    {
        TopAnchor = new SaveState();
        TopAnchor.lowerBound = ValueConverter2.cpzd(source, StringTable5.Lookup(-844174610), 847852583, true);
        TopAnchor.efrc = ValueConverter2.cpzx(ValueConverter2.cpzc(source, StringTable5.Lookup(-844749415), 1247572323, true));
        SetExtraWidth(TopAnchor.lowerBound - Left);
    }

    /// <summary>
    /// Inserts at the given position, shifting later markers up; the marker getters see the new
    /// order at once.
    /// </summary>
    public void InsertMarker(int index, ExtentGroup marker)
    {
        Markers.Insert(index, marker);
    }

    /// <summary>
    /// Stores a clone of the current range list, so later additions by AppendMissingEntries do not
    /// alter the snapshot.
    /// </summary>
    public void TakeSnapshot()
    {
        Snapshot = __n3c8827f9d3abf6c3516ecde4().Clone();
    }

    /// <summary>
    /// Runs the base setup first, then resets the index box and clears only the vertical links.
    /// PreviousNode and NextNode are kept. The level goes back to 1 through SetLevel, which writes
    /// Scale.
    /// </summary>
    public override void InitializeCollections()
    {
        base.InitializeCollections();
        Index.ResetFields();
        BelowNode = null;
        AboveNode = null;
        SetLevel(1);
        IsSkipped = false;
    }

    /// <summary>
    /// Numeric setter keyed by id; unknown ids go to the base. Some ids write fields directly and
    /// others go through a Set method, so two ids can reach one field, such as ExtraWidth through
    /// 447212619 and 1656371307. The input value is returned, even for SetSpanLength, whose own
    /// result is dropped.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool strict)
    {
        switch (id)
        {
            case 16379:
                // Casting a double to int truncates toward zero, so 2.9 stores 2 and -2.9 stores
                // -2.
                Bucket = (int) value;
                break;
            case 227901367:
                Variant = (int) value;
                break;
            case 371078752:
                Weight = (int) value;
                break;
            case 447212619:
                ExtraWidth = value;
                break;
            case 491534435:
                Sequence = (int) value;
                break;
            case 731661542:
                SpanLength = value;
                break;
            case 738215374:
                Scale = (int) value;
                break;
            case 752860985:
                SetMarginAbove(value);
                break;
            case 841677735:
                SetInset(value);
                break;
            case 977334263:
                Level = (int) value;
                break;
            case 1032703036:
                Group = (int) value;
                break;
            case 1078790100:
                MaxExtent = value;
                break;
            case 1201785987:
                Position = (int) value;
                break;
            case 1210443960:
                BaseWidth = value;
                break;
            case 1281091404:
                PageIndex = (int) value;
                break;
            case 1352169932:
                ParentIndex = (int) value;
                break;
            case 1357946352:
                Ordinal = (int) value;
                break;
            // Unlike id 731661542, this path runs SetSpanLength, whose range scan still happens
            // even though its result is not kept.
            case 1441913094:
                SetSpanLength(value);
                break;
            case 1448466926:
                SetLevel((int) value);
                break;
            case 1471738283:
                MaxGap = value;
                break;
            case 1580237440:
                SetWeight((int) value);
                break;
            case 1656371307:
                SetExtraWidth(value);
                break;
            case 1693413209:
                MarginAbove = value;
                break;
            case 1782229959:
                Inset = value;
                break;
            case 1832628997:
                Stage = (int) value;
                break;
            case 1920695512:
                SetBaseWidth(value);
                break;
            case 1954547906:
                CachedSize = value;
                break;
            case 2066493909:
                PeakHeight = value;
                break;
            default:
                return base.SetNumberField(name, id, value, strict);
        }

        return value;
    }

    /// <summary>
    /// Object setter with the same ids as the numeric one plus reference, flag, text and list
    /// fields. Values pass through the ValueConverter2 conversions or direct casts. A direct cast
    /// of a non-null value of the wrong type throws InvalidCastException, and the Alignment6 cases
    /// need that exact boxed enum type. Lists are unwrapped from an IAttributeMap2.
    /// </summary>
    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool strict)
    {
        switch (id)
        {
            case 16379:
                Bucket = ValueConverter2.cpzl(value);
                break;
            case 61513883:
                NextNode = (PriceBand) value;
                break;
            case 227901367:
                Variant = ValueConverter2.cpzl(value);
                break;
            case 259006278:
                HasCenterMark = ValueConverter2.cqac(value);
                break;
            case 296780177:
                SetIsAnchored(ValueConverter2.cqac(value));
                break;
            case 345866559:
                StartKind = (Alignment6) value;
                break;
            case 371078752:
                Weight = ValueConverter2.cpzl(value);
                break;
            case 425332225:
                IsPinned = ValueConverter2.cqac(value);
                break;
            case 447212619:
                ExtraWidth = (double) ValueConverter2.cpzk(value);
                break;
            case 491534435:
                Sequence = ValueConverter2.cpzl(value);
                break;
            case 556239600:
                // Two ids set Binding: this one through SetBinding and 2136255248 by direct
                // assignment.
                SetBinding((BindingInfo) value);
                break;
            case 567164785:
                IsDirty = ValueConverter2.cqac(value);
                break;
            case 583115375:
                Label = ValueConverter2.cpzx(value);
                break;
            case 725387117:
                EndKind = (Alignment6) value;
                break;
            case 731661542:
                SpanLength = (double) ValueConverter2.cpzk(value);
                break;
            case 738215374:
                Scale = ValueConverter2.cpzl(value);
                break;
            case 752860985:
                SetMarginAbove((double) ValueConverter2.cpzk(value));
                break;
            case 801263090:
                Waves = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) value);
                break;
            case 841155415:
                Style = (Checks) value;
                break;
            case 841677735:
                SetInset((double) ValueConverter2.cpzk(value));
                break;
            case 874674687:
                SetIsLocked(ValueConverter2.cqac(value));
                break;
            case 937565914:
                SetCaption(ValueConverter2.cpzx(value));
                break;
            case 957114911:
                IsLocked = ValueConverter2.cqac(value);
                break;
            case 977334263:
                Level = ValueConverter2.cpzl(value);
                break;
            case 1012810002:
                Snapshot = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) value);
                break;
            case 1032703036:
                Group = ValueConverter2.cpzl(value);
                break;
            case 1078790100:
                MaxExtent = (double) ValueConverter2.cpzk(value);
                break;
            case 1155919697:
                SetLabel(ValueConverter2.cpzx(value));
                break;
            case 1162608020:
                AboveNode = (PriceBand) value;
                break;
            case 1201785987:
                Position = ValueConverter2.cpzl(value);
                break;
            case 1210443960:
                BaseWidth = (double) ValueConverter2.cpzk(value);
                break;
            case 1223981388:
                BelowNode = (PriceBand) value;
                break;
            case 1281091404:
                PageIndex = ValueConverter2.cpzl(value);
                break;
            case 1291439277:
                Summary = ValueConverter2.cpzx(value);
                break;
            case 1292432058:
                Caption = ValueConverter2.cpzx(value);
                break;
            case 1352169932:
                ParentIndex = ValueConverter2.cpzl(value);
                break;
            case 1357946352:
                Ordinal = ValueConverter2.cpzl(value);
                break;
            case 1371170149:
                Markers = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) value);
                break;
            case 1441913094:
                SetSpanLength((double) ValueConverter2.cpzk(value));
                break;
            case 1448466926:
                SetLevel(ValueConverter2.cpzl(value));
                break;
            case 1471738283:
                MaxGap = (double) ValueConverter2.cpzk(value);
                break;
            case 1474334760:
                PreviousNode = (PriceBand) value;
                break;
            case 1504773667:
                IsFlat = ValueConverter2.cqac(value);
                break;
            case 1580237440:
                SetWeight(ValueConverter2.cpzl(value));
                break;
            case 1656371307:
                SetExtraWidth((double) ValueConverter2.cpzk(value));
                break;
            case 1693413209:
                MarginAbove = (double) ValueConverter2.cpzk(value);
                break;
            case 1734012273:
                IsAnchored = ValueConverter2.cqac(value);
                break;
            case 1765707753:
                IsSkipped = ValueConverter2.cqac(value);
                break;
            case 1768212627:
                HasRightMark = ValueConverter2.cqac(value);
                break;
            case 1782229959:
                Inset = (double) ValueConverter2.cpzk(value);
                break;
            case 1832628997:
                Stage = ValueConverter2.cpzl(value);
                break;
            case 1876052816:
                HasLeftMark = ValueConverter2.cqac(value);
                break;
            case 1920695512:
                SetBaseWidth((double) ValueConverter2.cpzk(value));
                break;
            case 1954547906:
                CachedSize = (double) ValueConverter2.cpzk(value);
                break;
            case 1977578908:
                Palette = (FormatSet) value;
                break;
            case 2066493909:
                PeakHeight = (double) ValueConverter2.cpzk(value);
                break;
            case 2136255248:
                Binding = (BindingInfo) value;
                break;
            default:
                return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, strict);
        }

        return value;
    }

    /// <summary>
    /// Getter keyed by id. Ids of fields return their values, ids of derived values run the method,
    /// and ids of callable methods return a PropertyAccessor bound to this band and that id, for a
    /// later InvokeMethod. Some read-backs differ from what the setter with the same id wrote:
    /// 841677735 returns GetInsetWidth rather than Inset, 1920695512 returns GetEffectiveExtra
    /// rather than BaseWidth, and 1448466926 returns Scale.
    /// </summary>
    public override object GetField(string name, int id, bool strict, bool create, bool quiet)
    {
        switch (id)
        {
            case 16379:
                return Bucket;
            case 34506187:
                return GetMaxGap();
            case 55277803:
                return new PropertyAccessor(this, StringTable5.Lookup(-843736463), 55277803);
            case 61513883:
                return NextNode;
            case 95336278:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726820), 95336278);
            case 117802505:
                return new PropertyAccessor(this, StringTable5.Lookup(-843599615), 117802505);
            case 141139825:
                return GetFirstWave();
            case 143608744:
                return new PropertyAccessor(this, StringTable5.Lookup(-844758839), 143608744);
            case 147518443:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726721), 147518443);
            case 166466555:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725616), 166466555);
            case 167351502:
                return new PropertyAccessor(this, StringTable5.Lookup(-843736126), 167351502);
            case 186387701:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727999), 186387701);
            case 227901367:
                return Variant;
            case 236281249:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725376), 236281249);
            case 246709411:
                return new PropertyAccessor(this, StringTable5.Lookup(-843724844), 246709411);
            case 246767540:
                return GetMaxExtent();
            case 249146056:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731579), 249146056);
            case 259006278:
                return HasCenterMark;
            case 296780177:
                return GetIsAnchored();
            case 345866559:
                return StartKind;
            case 359981910:
                return new PropertyAccessor(this, StringTable5.Lookup(-843724923), 359981910);
            case 371078752:
                return Weight;
            case 391342875:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725782), 391342875);
            case 394901372:
                return GetUpperGap();
            case 425332225:
                return IsPinned;
            case 447212619:
                return ExtraWidth;
            case 491534435:
                return Sequence;
            case 497575572:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726413), 497575572);
            case 502907603:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725262), 502907603);
            case 505722359:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726493), 505722359);
            case 528252003:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725697), 528252003);
            case 556239600:
                return GetBinding();
            case 567164785:
                return IsDirty;
            case 583115375:
                return Label;
            case 585405758:
                return GetFirstMarker();
            case 586674979:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725807), 586674979);
            case 586893848:
                return GetLastMarker();
            case 610626555:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725670), 610626555);
            case 648841645:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725110), 648841645);
            case 653601899:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726433), 653601899);
            case 658500337:
                return IsHeaderOnly();
            case 663830739:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726651), 663830739);
            case 680906487:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726396), 680906487);
            case 688001040:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726363), 688001040);
            case 694900079:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726573), 694900079);
            case 709064246:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725491), 709064246);
            case 721066479:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725083), 721066479);
            case 725387117:
                return EndKind;
            case 731661542:
                return SpanLength;
            case 731698888:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726692), 731698888);
            case 738215374:
                return Scale;
            case 752860985:
                return GetMarginAbove();
            case 757179436:
                return HasSingleFlaggedEntry();
            case 758795016:
                return new PropertyAccessor(this, StringTable5.Lookup(-843724858), 758795016);
            case 759000214:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726717), 759000214);
            case 759849562:
                return new PropertyAccessor(this, StringTable5.Lookup(-843733939), 759849562);
            case 781688309:
                return GetPeakHeight();
            case 801263090:
                return Waves;
            case 805355024:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725723), 805355024);
            case 817299812:
                return GetLowerGap();
            case 823246794:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725463), 823246794);
            case 841155415:
                return Style;
            case 841677735:
                return GetInsetWidth();
            case 860867216:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725204), 860867216);
            case 874674687:
                return GetIsLocked();
            case 877522413:
                return HasAnyEdge();
            case 890243758:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726517), 890243758);
            case 891511447:
                return GetBoundTarget();
            case 932033622:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728989), 932033622);
            case 933026403:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725558), 933026403);
            case 936573133:
                return GetSummary();
            case 937565914:
                return GetCaption();
            case 946786476:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
            case 949683966:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725327), 949683966);
            case 957114911:
                return IsLocked;
            case 957439101:
                return new PropertyAccessor(this, StringTable5.Lookup(-843724883), 957439101);
            case 970027768:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726753), 970027768);
            case 977334263:
                return Level;
            case 1012810002:
                return Snapshot;
            case 1032703036:
                return Group;
            case 1033572968:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725057), 1033572968);
            case 1695393410:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739101), 1695393410);
            case 2039004783:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727894), 2039004783);
            case 1969050982:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727973), 1969050982);
            case 1240046114:
                return new PropertyAccessor(this, StringTable5.Lookup(-843727946), 1240046114);
            case 1845713859:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725749), 1845713859);
            case 1984692446:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725823), 1984692446);
            case 1951225733:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725632), 1951225733);
            case 1560061774:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725590), 1560061774);
            case 2081071746:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731465), 2081071746);
            case 1648878524:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725694), 1648878524);
            case 1159620950:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725644), 1159620950);
            case 1809856436:
                return new PropertyAccessor(this, StringTable5.Lookup(-843737762), 1809856436);
            case 1710896087:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725480), 1710896087);
            case 1111882359:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725541), 1111882359);
            case 1544085258:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725528), 1544085258);
            case 1638803762:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725337), 1638803762);
            case 1455268508:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725431), 1455268508);
            case 1787163979:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725407), 1787163979);
            case 1899215742:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725237), 1899215742);
            case 1312484419:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725308), 1312484419);
            case 1791266837:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725285), 1791266837);
            case 1733895412:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725176), 1733895412);
            case 1904982479:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725151), 1904982479);
            case 1319038251:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725128), 1319038251);
            case 1911536311:
                return new PropertyAccessor(this, StringTable5.Lookup(-843724961), 1911536311);
            case 2139132770:
                return new PropertyAccessor(this, StringTable5.Lookup(-843724938), 2139132770);
            case 2062080494:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725026), 2062080494);
            case 1568964222:
                return new PropertyAccessor(this, StringTable5.Lookup(-843725010), 1568964222);
            case 1586449425:
                return new PropertyAccessor(this, StringTable5.Lookup(-843724831), 1586449425);
            case 1657761545:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726778), 1657761545);
            case 1756383582:
                return new PropertyAccessor(this, StringTable5.Lookup(-843740523), 1756383582);
            case 1999915571:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726805), 1999915571);
            case 1214452573:
                return new PropertyAccessor(this, StringTable5.Lookup(-843618032), 1214452573);
            case 1076769198:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726639), 1076769198);
            case 1653300935:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726601), 1653300935);
            case 1217330843:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726669), 1217330843);
            case 1048475143:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726468), 1048475143);
            case 1546167535:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726549), 1546167535);
            case 1913691991:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729053), 1913691991);
            case 2029105248:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731490), 2029105248);
            case 2109326188:
                return new PropertyAccessor(this, StringTable5.Lookup(-843726457), 2109326188);
            case 1734012273:
                return IsAnchored;
            case 1281091404:
                return PageIndex;
            case 1765707753:
                return IsSkipped;
            case 1292432058:
                return Caption;
            case 1291439277:
                return Summary;
            case 1782229959:
                return Inset;
            case 1078790100:
                return MaxExtent;
            case 2066493909:
                return PeakHeight;
            case 1471738283:
                return MaxGap;
            case 1954547906:
                return CachedSize;
            case 2136255248:
                return Binding;
            case 1693413209:
                return MarginAbove;
            case 1210443960:
                return BaseWidth;
            case 1832628997:
                return Stage;
            case 1155919697:
                // GetLabel may rebuild Label and clear IsDirty, so reading this id can change
                // state, while id 583115375 returns the stored Label untouched.
                return GetLabel();
            case 1580237440:
                return GetWeight();
            case 1780015704:
                return GetLeftWidth();
            case 1656371307:
                return GetExtraWidth();
            case 1452055543:
                return GetRightBound();
            case 1540872293:
                return GetInnerRight();
            case 1920695512:
                return GetEffectiveExtra();
            case 1468643430:
                return GetLastEntry();
            case 1805685760:
                return GetFirstEntry();
            case 1311884514:
                return GetCachedSize();
            case 1441913094:
                return GetSpanLength();
            case 1448466926:
                return GetLevel();
            case 1977578908:
                return Palette;
            case 1460957991:
                return HasSingleSuppressedEntry();
            case 1503316122:
                return IsNotFlat();
            case 1504773667:
                return IsFlat;
            case 1608599866:
                return HasBindingFlag();
            case 1371170149:
                return Markers;
            case 1768212627:
                return HasRightMark;
            case 1876052816:
                return HasLeftMark;
            case 1951581143:
                return GetLastWave();
            case 1352169932:
                return ParentIndex;
            case 1201785987:
                return Position;
            case 1162608020:
                return AboveNode;
            case 1474334760:
                return PreviousNode;
            case 1223981388:
                return BelowNode;
            case 1357946352:
                return Ordinal;
            default:
                return base.GetField(name, id, strict, create, quiet);
        }
    }

    /// <summary>
    /// Numeric-only subset of GetField with the same id meanings, including the same derived
    /// read-backs. Flags, text and references fall through to the base.
    /// </summary>
    public override double GetNumberField(string name, int id, bool strict, bool create)
    {
        switch (id)
        {
            case 16379:
                return Bucket;
            case 34506187:
                return GetMaxGap();
            case 227901367:
                return Variant;
            case 246767540:
                return GetMaxExtent();
            case 371078752:
                return Weight;
            case 394901372:
                return GetUpperGap();
            case 447212619:
                return ExtraWidth;
            case 491534435:
                return Sequence;
            case 731661542:
                return SpanLength;
            case 738215374:
                return Scale;
            case 752860985:
                return GetMarginAbove();
            case 781688309:
                return GetPeakHeight();
            case 817299812:
                return GetLowerGap();
            case 841677735:
                return GetInsetWidth();
            case 977334263:
                return Level;
            case 1032703036:
                return Group;
            case 1078790100:
                return MaxExtent;
            case 1201785987:
                return Position;
            case 1281091404:
                return PageIndex;
            case 1782229959:
                return Inset;
            case 2066493909:
                return PeakHeight;
            case 1471738283:
                return MaxGap;
            case 1954547906:
                return CachedSize;
            case 1693413209:
                return MarginAbove;
            case 1210443960:
                return BaseWidth;
            case 1832628997:
                return Stage;
            case 1580237440:
                return GetWeight();
            case 1780015704:
                return GetLeftWidth();
            case 1656371307:
                return GetExtraWidth();
            case 1452055543:
                return GetRightBound();
            case 1540872293:
                return GetInnerRight();
            case 1920695512:
                return GetEffectiveExtra();
            case 1311884514:
                return GetCachedSize();
            case 1441913094:
                return GetSpanLength();
            case 1448466926:
                return GetLevel();
            case 1352169932:
                return ParentIndex;
            case 1357946352:
                return Ordinal;
            default:
                return base.GetNumberField(name, id, strict, create);
        }
    }

    /// <summary>
    /// Dispatches by id. Methods with results return them directly, and void methods break out and
    /// return null. Arguments are converted in place: numbers through cpzl or cpzk, flags through
    /// cqac, and bands, blocks and ranges by direct cast, so a wrong argument type throws
    /// InvalidCastException.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 55277803:
                return GetCachedSize();
            case 95336278:
                RebuildSummary();
                break;
            case 117802505:
                RefreshLabel(ValueConverter2.cqac(args[0]));
                break;
            case 143608744:
                return GetLabel();
            case 147518443:
                return IsNoSlope();
            case 166466555:
                MergeRanges((PriceBand) args[0]);
                break;
            case 167351502:
                return SetIsAnchored(ValueConverter2.cqac(args[0]));
            case 186387701:
                InsertMarker(ValueConverter2.cpzl(args[0]), (ExtentGroup) args[1]);
                break;
            case 236281249:
                return GetEffectiveExtra();
            case 246709411:
                return IsNotFlat();
            case 249146056:
                return GetFirstWave();
            case 359981910:
                return GetIsLocked();
            case 391342875:
                AppendMissingEntries((PriceBand) args[0]);
                break;
            case 497575572:
                return GetMaxGap();
            case 502907603:
                return GetUpperGap();
            case 505722359:
                return ToBounds();
            case 528252003:
                return GetCombinedLabel();
            case 586674979:
                MergeMetrics((PriceBand) args[0]);
                break;
            case 610626555:
                ApplyPeerShift((PriceBand) args[0], ValueConverter2.cqac(args[1]));
                break;
            case 648841645:
                return GetLowerGap();
            case 653601899:
                return GetChildWidth();
            case 663830739:
                return SetBinding((BindingInfo) args[0]);
            case 680906487:
                return HasCallSample();
            case 688001040:
                return HasActiveSample();
            case 694900079:
                return GetLastMarker();
            case 709064246:
                return HasAnyEdge();
            case 721066479:
                return GetLeftWidth();
            case 731698888:
                return GetRightEdge();
            case 758795016:
                return IsHeaderOnly();
            case 759000214:
                return ResolveRange((RangeNode3) args[0], (RangeNode3) args[1], (IntervalLayout) args[2]);
            case 759849562:
                return GetIsAnchored();
            case 805355024:
                return SerializeState();
            case 823246794:
                return Overlaps((PriceBand) args[0]);
            case 860867216:
                return GetMarginAbove();
            case 890243758:
                return GetExtentDifference();
            case 932033622:
                return GetSummary();
            case 933026403:
                return GetCaption();
            case 946786476:
                return BuildDescription();
            case 949683966:
                return GetInsetWidth();
            case 957439101:
                return SetWeight(ValueConverter2.cpzl(args[0]));
            case 970027768:
                return SharesEdgeWith((PriceBand) args[0], (double) ValueConverter2.cpzk(args[1]), (double) ValueConverter2.cpzk(args[2]));
            case 1695393410:
                // This id passes the call name and arguments on to ValueConverter2.cpzw along with
                // this band.
                return ValueConverter2.cpzw(this, name, args);
            case 2039004783:
                TakeSnapshot();
                break;
            case 1969050982:
                SetAltRange(args[0]);
                break;
            case 1240046114:
                return HasGapBetweenWaves();
            case 1845713859:
                return HasSingleFlaggedEntry();
            case 1984692446:
                // The second argument is optional. Without it null goes to Tolerance.ctds, and
                // Merge then replaces a result whose ctdq is false with true, true.
                Merge((PriceBand) args[0], Tolerance<object>.ctds<bool>(args.Length > 1 ? args[1] : null));
                break;
            case 1951225733:
                CopyFrom((PriceBand) args[0]);
                break;
            case 1560061774:
                return GetRightBound();
            case 2081071746:
                AddWave((Block) args[0]);
                break;
            case 1648878524:
                return GetInnerRight();
            case 1159620950:
                ApplyPeerShifts(ValueConverter2.cpzl(args[0]), ValueConverter2.cqac(args[1]));
                break;
            case 1809856436:
                return SetLabel(ValueConverter2.cpzx(args[0]));
            case 1710896087:
                return SetCaption(ValueConverter2.cpzx(args[0]));
            case 1111882359:
                return ComputeCachedSize();
            case 1544085258:
                return SetInset((double) ValueConverter2.cpzk(args[0]));
            case 1638803762:
                PruneMarkers();
                break;
            case 1455268508:
                return SetMarginAbove((double) ValueConverter2.cpzk(args[0]));
            case 1787163979:
                return GetMaxExtent();
            case 1899215742:
                return GetPeakHeight();
            case 1312484419:
                return SetSpanLength((double) ValueConverter2.cpzk(args[0]));
            case 1791266837:
                return SetBaseWidth((double) ValueConverter2.cpzk(args[0]));
            case 1033572968:
                return SetExtraWidth((double) ValueConverter2.cpzk(args[0]));
            case 1733895412:
                return GetExtraWidth();
            case 1904982479:
                return GetSpanLength();
            case 1319038251:
                return SetLevel(ValueConverter2.cpzl(args[0]));
            case 1911536311:
                return GetLevel();
            case 2139132770:
                return SetIsLocked(ValueConverter2.cqac(args[0]));
            case 2062080494:
                return CollectFlaggedItems();
            case 1568964222:
                return HasSingleSuppressedEntry();
            case 1586449425:
                return HasBindingFlag();
            case 1657761545:
                return GetWeight();
            case 1756383582:
                AddEntry((SegmentNode) args[0]);
                break;
            case 1999915571:
                CopyBoundsFrom((SegmentNode) args[0]);
                break;
            case 1214452573:
                return Duplicate();
            case 1076769198:
                return GetBoundTarget();
            case 1653300935:
                return GetBinding();
            case 1217330843:
                return GetLeftEdge();
            case 1048475143:
                return GetFirstMarker();
            case 1546167535:
                return GetLastEntry();
            case 1913691991:
                return GetFirstEntry();
            case 2029105248:
                return GetLastWave();
            case 2109326188:
                return ComputeSpan();
            default:
                return base.InvokeMethod(name, id, args);
        }

        return null;
    }

    /// <summary>
    /// Appends this class's property names before the base's, so they come first in the list.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843726262));
        names.Add(StringTable5.Lookup(-843726246));
        names.Add(StringTable5.Lookup(-843726226));
        names.Add(StringTable5.Lookup(-843733916));
        names.Add(StringTable5.Lookup(-843726213));
        names.Add(StringTable5.Lookup(-844776275));
        names.Add(StringTable5.Lookup(-843726322));
        names.Add(StringTable5.Lookup(-844747364));
        names.Add(StringTable5.Lookup(-843726304));
        names.Add(StringTable5.Lookup(-844711529));
        names.Add(StringTable5.Lookup(-843726132));
        names.Add(StringTable5.Lookup(-843726120));
        names.Add(StringTable5.Lookup(-843726202));
        names.Add(StringTable5.Lookup(-843726181));
        names.Add(StringTable5.Lookup(-845010858));
        names.Add(StringTable5.Lookup(-843726154));
        names.Add(StringTable5.Lookup(-845010738));
        names.Add(StringTable5.Lookup(-843726010));
        names.Add(StringTable5.Lookup(-843725998));
        names.Add(StringTable5.Lookup(-843725971));
        names.Add(StringTable5.Lookup(-843725960));
        names.Add(StringTable5.Lookup(-843726072));
        names.Add(StringTable5.Lookup(-843726045));
        names.Add(StringTable5.Lookup(-843726018));
        names.Add(StringTable5.Lookup(-844737448));
        names.Add(StringTable5.Lookup(-844737472));
        names.Add(StringTable5.Lookup(-843725879));
        names.Add(StringTable5.Lookup(-843725850));
        names.Add(StringTable5.Lookup(-843725840));
        names.Add(StringTable5.Lookup(-843733524));
        names.Add(StringTable5.Lookup(-844767623));
        names.Add(StringTable5.Lookup(-843725952));
        names.Add(StringTable5.Lookup(-843725924));
        names.Add(StringTable5.Lookup(-843725909));
        names.Add(StringTable5.Lookup(-843725895));
        names.Add(StringTable5.Lookup(-843723690));
        names.Add(StringTable5.Lookup(-843723678));
        names.Add(StringTable5.Lookup(-843723650));
        names.Add(StringTable5.Lookup(-843723767));
        names.Add(StringTable5.Lookup(-843723739));
        names.Add(StringTable5.Lookup(-843723716));
        names.Add(StringTable5.Lookup(-843723576));
        names.Add(StringTable5.Lookup(-843723549));
        names.Add(StringTable5.Lookup(-843730740));
        names.Add(StringTable5.Lookup(-844126388));
        names.Add(StringTable5.Lookup(-843733018));
        names.Add(StringTable5.Lookup(-843723536));
        names.Add(StringTable5.Lookup(-843723618));
        names.Add(StringTable5.Lookup(-843723597));
        names.Add(StringTable5.Lookup(-843733046));
        names.Add(StringTable5.Lookup(-844174911));
        names.Add(StringTable5.Lookup(-844175061));
        names.Add(StringTable5.Lookup(-843723442));
        names.Add(StringTable5.Lookup(-843723431));
        names.Add(StringTable5.Lookup(-844457568));
        names.Add(StringTable5.Lookup(-843733611));
        names.Add(StringTable5.Lookup(-843723414));
        names.Add(StringTable5.Lookup(-843737587));
        names.Add(StringTable5.Lookup(-843733599));
        names.Add(StringTable5.Lookup(-843723397));
        names.Add(StringTable5.Lookup(-843723501));
        names.Add(StringTable5.Lookup(-843733625));
        names.Add(StringTable5.Lookup(-843723457));
        names.Add(StringTable5.Lookup(-844739740));
        names.Add(StringTable5.Lookup(-844729313));
        names.Add(StringTable5.Lookup(-843723314));
        names.Add(StringTable5.Lookup(-843733387));
        names.Add(StringTable5.Lookup(-843733402));
        names.Add(StringTable5.Lookup(-843733499));
        names.Add(StringTable5.Lookup(-843731376));
        names.Add(StringTable5.Lookup(-843731421));
        names.Add(StringTable5.Lookup(-843731408));
        names.Add(StringTable5.Lookup(-843723299));
        names.Add(StringTable5.Lookup(-843723285));
        names.Add(StringTable5.Lookup(-843723272));
        names.Add(StringTable5.Lookup(-843723373));
        names.Add(StringTable5.Lookup(-843723357));
        names.Add(StringTable5.Lookup(-843723343));
        names.Add(StringTable5.Lookup(-843723200));
        names.Add(StringTable5.Lookup(-843723171));
        base.ListProperties(names);
    }

    /// <summary>
    /// Same text as BuildDescription, so printing a band computes current derived widths and reads
    /// the binding flag.
    /// </summary>
    public override string ToString()
    {
        return BuildDescription();
    }
}
