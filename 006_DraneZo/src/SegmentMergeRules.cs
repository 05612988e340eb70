/*
 * Lays out bands of segments: ProcessDocument hands every section to ProcessSection, which walks
 * staff, voice and band, styles each band, links it to overlapping boxes and builds its run.
 * Before a band with segments gets its run, ResolveOverlaps compares each neighbouring pair of
 * segments and shrinks a small, vertically shifted one. Merge outcomes are kept as boolean marks
 * inside each segment's value object, so later pair checks see earlier results.
 */
using System;

internal sealed class SegmentMergeRules : MemberAccessor
{
    /// <summary>
    /// Each Id becomes a key through StringTable5.Lookup and is passed with its Hash to
    /// ValueConverter2; the size pair names the numeric size in a segment's value object.
    /// </summary>
    private const int SizeKeyId = -844729154;
    private const int SizeKeyHash = 1280549057;
    private const int LeftMergeKeyId = -843736053;
    private const int LeftMergeKeyHash = 706732572;
    private const int RightMergeKeyId = -843736025;
    private const int RightMergeKeyHash = 741163617;
    /// <summary>
    /// Text that blocks a right merge when it is either segment's whole text, yet is allowed as the
    /// last char of a segment with one space.
    /// </summary>
    private const int SeparatorId = -844756260;

    public SegmentMergeRules()
    {
        Initialize(this);
    }

    protected static void Initialize(SegmentMergeRules rules)
    {
    }

    /// <summary>
    /// All three tests use the other segment's height h: with h = 10, segment must be under 8 high,
    /// its Bottom above other.Bottom + 3.2, and their combined vertical span under 10.
    /// </summary>
    public static bool CanMergeLeft(SegmentNode segment, SegmentNode other)
    {
        return segment.GetHeight() < other.GetHeight() * 0.8
            && segment.Bottom > other.Bottom + other.GetHeight() * 0.32
            && segment.CombinedSpanY(other) < other.GetHeight();
    }

    /// <summary>
    /// Same height and span tests as CanMergeLeft, but the offset is on Top: with h = 10,
    /// segment.Top must be under other.Top - 2; neither segment may pass IsBelowThreshold or be the
    /// separator text.
    /// </summary>
    public static bool CanMergeRight(SegmentNode segment, SegmentNode other)
    {
        if (segment.GetHeight() < other.GetHeight() * 0.8
            && segment.Top < other.Top - other.GetHeight() * 0.2
            && segment.CombinedSpanY(other) < other.GetHeight()
            && !IsBelowThreshold(segment)
            && !IsBelowThreshold(other)
            && segment.GetText() != StringTable5.Lookup(SeparatorId)
            && other.GetText() != StringTable5.Lookup(SeparatorId))
        {
            if (segment.SpaceCount == 0 || (segment.SpaceCount == 1 && segment.GetLastChar() == StringTable5.Lookup(SeparatorId)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only segment is resized, through ApplyReducedSize; other is left unchanged.
    /// </summary>
    public static bool TryMergeLeft(SegmentNode segment, SegmentNode other)
    {
        if (CanMergeLeft(segment, other))
        {
            ApplyReducedSize(segment, other);
            return true;
        }
        return false;
    }

    public static bool TryMergeRight(SegmentNode segment, SegmentNode other)
    {
        if (CanMergeRight(segment, other))
        {
            ApplyReducedSize(segment, other);
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when BaseScale and Scale lie within 20 percent of each other per
    /// DoubleComparer.IsWithinPercent; CanMergeRight rejects such segments.
    /// </summary>
    public static bool IsBelowThreshold(SegmentNode segment)
    {
        return DoubleComparer.IsWithinPercent(segment.BaseScale, segment.Scale, 20d);
    }

    /// <summary>
    /// Tests each adjacent pair once, in order; marks written while a segment was current are read
    /// when it becomes previous in the next pair.
    /// </summary>
    public static void ResolveOverlaps(PriceBand band)
    {
        ElementList3<object> groups = band.Markers;
        for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
        {
            ExtentGroup group = (ExtentGroup)groups[groupIndex];
            ElementList3<object> blocks = group.Children;
            for (int blockIndex = 0; blockIndex < blocks.Count; blockIndex++)
            {
                Block block = (Block)blocks[blockIndex];
                SegmentNode previous = null;
                ElementList3<object> segments = block.Segments;
                for (int segmentIndex = 0; segmentIndex < segments.Count; segmentIndex++)
                {
                    SegmentNode current = (SegmentNode)segments[segmentIndex];
                    if (previous != null)
                    {
                        // Current is tried first; the reverse merge runs only if neither side
                        // already holds that mark, so a segment merged with its own predecessor is
                        // not merged again, and right merges are tried only when current did not
                        // merge left.
                        SetMark(current, LeftMergeKeyId, LeftMergeKeyHash, TryMergeLeft(current, previous));
                        if (!IsMarked(current, LeftMergeKeyId, LeftMergeKeyHash) && !IsMarked(previous, LeftMergeKeyId, LeftMergeKeyHash))
                        {
                            SetMark(previous, LeftMergeKeyId, LeftMergeKeyHash, TryMergeLeft(previous, current));
                        }
                        if (!IsMarked(current, LeftMergeKeyId, LeftMergeKeyHash))
                        {
                            SetMark(current, RightMergeKeyId, RightMergeKeyHash, TryMergeRight(current, previous));
                            if (!IsMarked(current, RightMergeKeyId, RightMergeKeyHash) && !IsMarked(previous, RightMergeKeyId, RightMergeKeyHash))
                            {
                                SetMark(previous, RightMergeKeyId, RightMergeKeyHash, TryMergeRight(previous, current));
                            }
                            else
                            {
                                IsMarked(previous, RightMergeKeyId, RightMergeKeyHash);
                            }
                        }
                    }
                    previous = current;
                }
            }
        }
    }

    public static void ProcessDocument(PageCache cache)
    {
        ElementList3<object> sections = cache.Sections;
        for (int i = 0; i < sections.Count; i++)
        {
            BlockNode section = (BlockNode)sections[i];
            ProcessSection(section, cache);
        }
    }

    /// <summary>
    /// For an unpinned band, each intersecting box whose Source is not shorthand becomes the band's
    /// Source and is flagged fixed; with several matches the last in list order wins.
    /// </summary>
    public static void LinkPeers(PriceBand band, BlockNode section)
    {
        if (!band.IsPinned)
        {
            ElementList3<object> boxes = section.Boxes;
            for (int i = 0; i < boxes.Count; i++)
            {
                BoundingBox3 box = (BoundingBox3)boxes[i];
                if (band.Intersects(box))
                {
                    if (!box.Source.IsShorthand)
                    {
                        band.Source = box.Source;
                        box.IsFixed = true;
                    }
                }
            }
        }
    }

    public static void ProcessSection(BlockNode section, PageCache cache)
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843930978));
        ElementList3<object> staves = section.Frame.Staves;
        for (int staffIndex = 0; staffIndex < staves.Count; staffIndex++)
        {
            Staff staff = (Staff)staves[staffIndex];
            ElementList3<object> voices = staff.Voices;
            for (int voiceIndex = 0; voiceIndex < voices.Count; voiceIndex++)
            {
                BindingInfo voice = (BindingInfo)voices[voiceIndex];
                int bandNumber = 0;
                ElementList3<object> bands = voice.GetBands();
                for (int bandIndex = 0; bandIndex < bands.Count; bandIndex++)
                {
                    PriceBand band = (PriceBand)bands[bandIndex];
                    band.RefreshLabel(voice.ShowLabels);
                    band.ApplyStyle(voice.GetStyle(), true);
                    if (bandNumber == 0 && !band.HasCustomMargin())
                    {
                        // Only the first band of each voice is eligible, since bandNumber restarts
                        // per voice; a Right of 120 against a frame Right of 100 gives a margin of
                        // 20.
                        band.SetMarginAbove(band.Right - section.Frame.Right);
                    }
                    // Only staves without multiplicity get state resolution and spacing; others
                    // get a fixed start kind instead.
                    if (!staff.HasMultiplicity())
                    {
                        PatternEvaluator.ResolveState(band);
                        SpacingHelper.Apply(band);
                    }
                    else
                    {
                        band.StartKind = Alignment6.Fixed;
                    }
                    LinkPeers(band, section);
                    ColorSpec color = band.Source;
                    // A band with no segments gets a default style whose size is capped at its
                    // height rounded up: height 7.3 with a larger default size gives 8.
                    if (band.Segments.Count == 0)
                    {
                        object style = PriceBand.CreateDefaultStyle();
                        if (band.GetHeight() < ValueConverter2.GetDouble(style, StringTable5.Lookup(SizeKeyId), SizeKeyHash, true))
                        {
                            ValueConverter2.SetDouble(style, StringTable5.Lookup(SizeKeyId), SizeKeyHash, (int)Math.Ceiling(band.GetHeight()));
                        }
                        band.Run = cache.CreateRun(style, band, false, Alignment6.None2, Alignment6.Auto, color);
                    }
                    else
                    {
                        ResolveOverlaps(band);
                        // Overlaps are resolved first so the run is built from the first segment's
                        // possibly resized value; the third argument is true for any weight other
                        // than 1.
                        band.Run = cache.CreateRun(((SegmentNode)band.Segments[0]).EnsureValue(), band, band.GetWeight() != 1, band.StartKind, band.EndKind, color);
                    }
                    Registry5.Register(band);
                    bandNumber++;
                }
            }
        }
        ProfilerScope.End();
    }

    /// <summary>
    /// New size is the smaller of twice segment's size and other's size, rounded: 5 and 12 give 10,
    /// while 8 and 12 give 12.
    /// </summary>
    private static void ApplyReducedSize(SegmentNode segment, SegmentNode other)
    {
        double size = Math.Min(
            ValueConverter2.GetDouble(segment.EnsureValue(), StringTable5.Lookup(SizeKeyId), SizeKeyHash, true) * 2d,
            ValueConverter2.GetDouble(other.EnsureValue(), StringTable5.Lookup(SizeKeyId), SizeKeyHash, true));
        ValueConverter2.SetDouble(segment.EnsureValue(), StringTable5.Lookup(SizeKeyId), SizeKeyHash, Equality.Round(size));
    }

    private static bool IsMarked(SegmentNode segment, int keyId, int keyHash)
    {
        return ValueConverter2.ToBoolean(ValueConverter2.GetBool(segment.EnsureValue(), StringTable5.Lookup(keyId), keyHash, true));
    }

    /// <summary>
    /// Stores value even when false, which replaces any earlier mark under that key; the converted
    /// result is discarded.
    /// </summary>
    private static void SetMark(SegmentNode segment, int keyId, int keyHash, bool value)
    {
        ValueConverter2.ToBoolean(ValueConverter2.SetValue(segment.EnsureValue(), StringTable5.Lookup(keyId), keyHash, value));
    }
}
