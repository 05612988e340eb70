/// <summary>
/// Merges adjacent equivalent segments inside the blocks of a staff's eligible bands, then
/// normalizes band levels. DeduplicateRows walks voices, their bands, marker groups and blocks, and
/// collapses each run of segments that AreEquivalent accepts into the run's first segment. During
/// the same walk it records, for each band position within a voice, the first level seen and
/// whether that position still qualifies. ApplyFlags then sets level 1 on the qualifying bands.
/// AnyTrue gates that second pass, and ProfilerScope Start and Stop bracket the whole run.
/// </summary>
internal sealed class CellRowComparer : MemberAccessor
{
    public CellRowComparer()
    {
        ResetState(this);
    }

    protected static void ResetState(CellRowComparer comparer)
    {
    }

    /// <summary>
    /// Two segments match only when both centers are within 10 percent by
    /// DoubleComparer.IsWithinPercent, Kind agrees, the ARGB color and the enum value read through
    /// ValueConverter2 agree, neither has letters, the second has no style, and the Tags are equal.
    /// HasStyle is checked on the second segment only, so argument order matters.
    /// </summary>
    public static bool AreEquivalent(SegmentNode first, SegmentNode second)
    {
        if (!DoubleComparer.IsWithinPercent(first.GetCenterX(), second.GetCenterX(), 10.0))
        {
            return false;
        }
        if (!DoubleComparer.IsWithinPercent(first.GetCenterY(), second.GetCenterY(), 10.0))
        {
            return false;
        }
        if (first.Kind == second.Kind && ((ColorSpec)ValueConverter2.GetValue(first.EnsureValue(), StringTable5.Lookup(-844749415), 1247572323, true)).ToArgb() == ((ColorSpec)ValueConverter2.GetValue(second.EnsureValue(), StringTable5.Lookup(-844749415), 1247572323, true)).ToArgb() && (int)ValueConverter2.GetEnumValue(first.EnsureValue(), StringTable5.Lookup(-844747323), 69051697, true) == (int)ValueConverter2.GetEnumValue(second.EnsureValue(), StringTable5.Lookup(-844747323), 69051697, true) && !first.HasLetters && !second.HasLetters && !second.HasStyle())
        {
            return first.Tag == second.Tag;
        }
        return false;
    }

    public static void DeduplicateRows(Staff staff)
    {
        ProfilerScope.Start(StringTable5.Lookup(-843931211));
        // flags and levels are indexed by band position within a voice, not by voice; both lists
        // grow only when a voice has more bands than any earlier voice.
        ElementList3<bool> flags = new ElementList3<bool>();
        int num = 0;
        int num2 = 0;
        ElementList3<int> levels = new ElementList3<int>();
        SegmentNode previous = null;
        while (num2 < staff.Voices.Count)
        {
            BindingInfo voice = (BindingInfo)staff.Voices[num2];
            num2++;
            num = 0;
            int num3 = 0;
            while (num3 < voice.GetBands().Count)
            {
                PriceBand band = (PriceBand)voice.GetBands()[num3];
                num3++;
                // The first band to reach a position seeds its level and marks the position as a
                // candidate when that level is not 1, e.g. level 2 gives levels [2] and flags
                // [true].
                if (num == levels.Count)
                {
                    levels.Add(band.GetLevel());
                    if (band.GetLevel() != 1)
                    {
                        flags.Add(true);
                    }
                    else
                    {
                        flags.Add(false);
                    }
                }
                else if (!band.IsFlat && !band.HasSingleFlaggedEntry() && flags[num] && band.GetLevel() != levels[num])
                {
                    // A later non-flat band at the same position with a different level, e.g. 3
                    // after 2, drops the candidate; once false, the flag stays false.
                    flags[num] = false;
                }
                // Only bands that are non-flat, non-empty and without a single flagged entry have
                // their segments merged.
                if (!band.IsFlat && !band.IsEmpty() && !band.HasSingleFlaggedEntry())
                {
                    int num4 = 0;
                    while (num4 < band.Markers.Count)
                    {
                        ExtentGroup group = (ExtentGroup)band.Markers[num4];
                        num4++;
                        int num5 = 0;
                        while (num5 < group.Children.Count)
                        {
                            ElementList3<object> children = group.Children;
                            Block block = (Block)children[num5];
                            num5++;
                            // previous is reset for each block, so merging never crosses block
                            // boundaries.
                            previous = null;
                            int i = 0;
                            while (i < block.Segments.Count)
                            {
                                SegmentNode current = (SegmentNode)block.Segments[i];
                                if (previous != null)
                                {
                                    // On a match the current segment is merged into the kept one
                                    // and removed. i is not advanced because the next segment has
                                    // shifted into index i, and previous stays put, so a run A, B,
                                    // C of equivalent segments all merges into A.
                                    if (AreEquivalent(current, previous))
                                    {
                                        current.MergeInto(previous);
                                        block.Segments.Remove(current);
                                        continue;
                                    }
                                    previous = current;
                                }
                                else
                                {
                                    previous = current;
                                }
                                i++;
                            }
                        }
                    }
                }
                num++;
            }
        }
        // The second pass runs only if some position kept its candidate flag.
        if (AnyTrue(flags))
        {
            ApplyFlags(staff, flags);
        }
        ProfilerScope.Stop();
    }

    /// <summary>
    /// Precondition: flags holds an entry for every band position of every voice, as
    /// DeduplicateRows builds it; positions are counted the same way, so flags[num] lines up.
    /// </summary>
    public static void ApplyFlags(Staff staff, ElementList3<bool> flags)
    {
        int num = 0;
        int num2 = 0;

        while (num2 < staff.Voices.Count)
        {
            object obj = staff.Voices[num2];
            num2++;
            num = 0;
            int num3 = 0;
            while (num3 < ((BindingInfo)obj).GetBands().Count)
            {
                PriceBand band = (PriceBand)((BindingInfo)obj).GetBands()[num3];
                num3++;
                // Flat bands and bands with a single flagged entry keep their level even at a
                // flagged position.
                if (!band.IsFlat && !band.HasSingleFlaggedEntry() && flags[num])
                {
                    band.SetLevel(1);
                }
                num++;
            }
        }
    }

    /// <summary>
    /// Returns true at the first true entry; an empty list yields false.
    /// </summary>
    public static bool AnyTrue(ElementList3<bool> flags)
    {
        int num2 = 0;
        while (num2 < flags.Count)
        {
            bool flag = flags[num2];
            num2++;
            if (flag)
            {
                return true;
            }
        }
        return false;
    }
}
