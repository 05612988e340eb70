/*
 * Rewrites a width array whose items come in two shapes: a start code followed by a list of
 * per-code values, or a first code, last code and one value for the whole range. ReadRuns expands
 * the array into a map from each code to an entry. StoreAdjustment collects per-code values that
 * pass its filters. EmitLayout writes the changes back. List items are overwritten in place. Each
 * adjusted range is split into pieces that are appended at the end, and its original three items
 * are removed. Leftover adjustments are appended as one-code lists.
 */
using System;
using System.Collections.Generic;
internal abstract class RunWriter : CommandBase3
{
    /// <summary>
    /// Read from the node on the first StoreAdjustment call that gets that far; zero means not yet
    /// read, and computed values equal to it are not stored.
    /// </summary>
    protected int CachedResolution;
    protected RunWriter(PathLink link, string name) : base(link, name)
    {
        this.CachedResolution = 0;
    }
    /// <summary>
    /// GroupIndex, ItemIndex and RunCount are indexes into this same array as ReadRuns saw it, so
    /// the entries must come from ReadRuns on it; the removals below rely on those indexes still
    /// pointing at the original items.
    /// </summary>
    protected void EmitLayout(List<RunWriter.RunEntry> entries, Dictionary<uint, List<RunWriter.RangeRunEntry>> ranges, Dictionary<uint, double> adjustments, IItemList3 widths, CidFont font)
    {
        foreach (RunWriter.RunEntry current in entries)
        {
            // Range entries are skipped here because they are rewritten as whole groups through
            // the ranges map.
            if (current.GetKind() != RunWriter.RunKind.Single)
            {
                continue;
            }
            IItemList3 group = widths[current.GroupIndex] as IItemList3;
            if (group == null)
            {
                continue;
            }
            group[current.ItemIndex] = PdfObjectFactory.fpxx(current.GetAdjustment());
        }
        // Collects the start index of each original range triple that has been replaced by
        // appended pieces.
        List<int> list = new List<int>();
        foreach (uint current2 in ranges.Keys)
        {
            list.Add(this.WriteRunGroup(ranges[current2], widths));
        }
        list.Sort();
        // Removing from the highest index down keeps the lower indexes valid, and the appended
        // pieces sit after every original item, so they are untouched; e.g. triples at 0 and 5 are
        // removed as 7, 6, 5, then 2, 1, 0.
        for (int i = list.Count - 1; i > -1; i--)
        {
            widths.RemoveAt(list[i] + 2);
            widths.RemoveAt(list[i] + 1);
            widths.RemoveAt(list[i]);
        }
        // Codes adjusted outside any run get their own code-plus-list pair at the end.
        foreach (uint current3 in adjustments.Keys)
        {
            this.WriteValue(widths, current3, adjustments[current3]);
        }
        font.alms(widths);
    }
    /// <summary>
    /// Splits one range into pieces around its adjusted codes and appends each piece. E.g. a span
    /// 10..20 with value 500 and entries at 12 and 15 yields 10 11 500, 12 [a], 13 14 500, 15 [b],
    /// 16 20 500. Returns the index where the original triple started.
    /// </summary>
    protected int WriteRunGroup(List<RunWriter.RangeRunEntry> entries, IItemList3 widths)
    {
        // The span is read from the entry that is first before sorting.
        RunWriter.RunSpan span = entries[0].Run;
        entries.Sort(new RunWriter.PositionComparer());
        uint num = span.StartPosition;
        uint preGlyphTo = entries[0].GetPosition() - 1u;
        // A leading piece is written only when the first adjusted code is past the span start;
        // this also means the value above, which wraps when the position is zero, is then never
        // used.
        if (entries[0].GetPosition() > num)
            this.WriteSegment(widths, num, preGlyphTo, span);
        for (int i = 0; i < entries.Count; i++)
        {
            RunWriter.RangeRunEntry entry = entries[i];
            this.WriteValue(widths, entry.GetPosition(), entry.GetAdjustment());
            num = entry.GetPosition() + 1u;
            // The gap runs to just before the next adjusted code, or to the span end after the
            // last one; adjacent codes, or a last code at the span end, give an empty gap that
            // WriteSegment drops.
            preGlyphTo = ((i < entries.Count - 1) ? (entries[i + 1].GetPosition() - 1u) : span.EndPosition);
            this.WriteSegment(widths, num, preGlyphTo, span);
        }
        return span.RunCount;
    }
    protected void WriteValue(IItemList3 widths, uint position, double value)
    {
        widths.Append(PdfObjectFactory.fpxx((long)position));
        double[] array = new double[]
        {
            value
        };
        // The value goes in as a one-element list, the form that ReadRuns reads as a list run.
        widths.Append(PdfObjectFactory.fpya(widths, array));
    }
    protected void WriteRange(IItemList3 widths, uint from, uint to, double value)
    {
        widths.Append(PdfObjectFactory.fpxx((long)((ulong)from)));
        widths.Append(PdfObjectFactory.fpxx((long)((ulong)to)));
        widths.Append(PdfObjectFactory.fpxx(value));
    }
    /// <summary>
    /// Writes a range triple for two or more codes, a single list entry for exactly one code, and
    /// nothing when from is past to.
    /// </summary>
    protected void WriteSegment(IItemList3 widths, uint from, uint to, RunWriter.RunSpan span)
    {
        if (from < to)
        {
            this.WriteRange(widths, from, to, span.Value);
            return;
        }
        if (from == to)
        {
            this.WriteValue(widths, from, span.Value);
        }
    }
    /// <summary>
    /// Walks the array group by group and keys each entry by the code it covers; a later group
    /// covering the same code replaces the earlier entry. A trailing item without enough followers
    /// ends the walk.
    /// </summary>
    protected Dictionary<uint, RunWriter.RunEntry> ReadRuns(IItemList3 widths)
    {
        Dictionary<uint, RunWriter.RunEntry> dictionary = new Dictionary<uint, RunWriter.RunEntry>();
        int num;
        for (int i = 0; i < widths.Count(); i += num)
        {
            if (i + 1 >= widths.Count())
            {
                break;
            }
            uint firstGlyph = widths[i].__n7cd3014c58b48086f2484ecf().__nbdf326ebc1bb5c200a1e95a1();
            // When the second item passes this test, the group is read as a range triple;
            // otherwise the second item is a list of per-code values.
            if (widths[i + 1].__n6baa377601d9a6363bb04ead())
            {
                if (i + 2 >= widths.Count())
                {
                    break;
                }
                uint secondGlyph = widths[i + 1].__n7cd3014c58b48086f2484ecf().__nbdf326ebc1bb5c200a1e95a1();
                double kerningvalue = widths[i + 2].__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4();
                // The triple's start index i is passed as the run count, and EmitLayout later uses
                // it to remove the triple.
                this.AddRangeRun(firstGlyph, secondGlyph, kerningvalue, i, dictionary);
                num = 3;
            }
            else
            {
                IItemList3 items = widths[i + 1].__n11a3872c28fcfe6b207b95d2();
                this.AddListRun(firstGlyph, items, i + 1, dictionary);
                num = 2;
            }
        }
        return dictionary;
    }
    private void AddRangeRun(uint firstGlyph, uint lastGlyph, double value, int runCount, Dictionary<uint, RunWriter.RunEntry> runs)
    {
        RunWriter.RangeRunEntry entry = new RunWriter.RangeRunEntry(new RunWriter.RunSpan(runCount, firstGlyph, lastGlyph, value));
        // Reversed ranges and ranges starting above 65535 are ignored; ranges ending above it are
        // cut at 65535, so one shared entry covers at most 65536 codes.
        if (firstGlyph > lastGlyph || firstGlyph > ushort.MaxValue)
        {
            return;
        }
        if (lastGlyph > ushort.MaxValue)
        {
            lastGlyph = ushort.MaxValue;
        }
        for (uint num = firstGlyph; num <= lastGlyph; num += 1u)
        {
            runs[num] = entry;
        }
    }
    private void AddListRun(uint firstGlyph, IItemList3 items, int groupIndex, Dictionary<uint, RunWriter.RunEntry> runs)
    {
        for (int i = 0; i < items.Count(); i++)
        {
            PdfObject item = items[i];
            uint num = firstGlyph + (uint)i;
            // Each code gets its own entry, holding the array index of the list and its position
            // inside it, so EmitLayout can overwrite that item.
            runs[num] = new RunWriter.RunEntry(item.__n7cd3014c58b48086f2484ecf().__n239081240f4a52041fe794af(), groupIndex, i);
        }
    }
    /// <summary>
    /// Records a value for a code only if it passes every filter: a nonzero mapped glyph, a
    /// looked-up value not near -1, a converted value not near 0, and a value different from the
    /// cached resolution.
    /// </summary>
    protected void StoreAdjustment(uint code, Dictionary<uint, double> adjustments, IAnnotationNode node, IFontDescriptor descriptor, FontObject font)
    {
        // The code is used directly as the glyph when the node's map is null or its check is true;
        // otherwise the map translates it.
        Version2 glyph = new Version2(node.__n894cf9bd7ec55d5e8677d325() == null || node.__n894cf9bd7ec55d5e8677d325().bkkg() ? code : ((uint)node.__n894cf9bd7ec55d5e8677d325().bkjy((int)code)));
        if (glyph.Equals(Version2.GetZero()))
        {
            return;
        }
        double num = FontMath.fjsz(descriptor as FontFile2, glyph);
        // Values within 0.1 of -1 are treated as a failed lookup and skipped.
        if (PdfUtilities.AreDoublesClose(num, -1.0, 0.1))
        {
            return;
        }
        num = FontMath.fjtd(num, descriptor);
        if (PdfUtilities.AreDoublesClose(num, 0.0, 0.1))
        {
            return;
        }
        if (this.CachedResolution == 0)
        {
            this.CachedResolution = node.__nbe864a8fc4391383f3f4cf6c().__n707023625ae1641da180be23();
        }
        if (num == (double)this.CachedResolution)
        {
            return;
        }
        // Each differing value is logged first; the following check can stop the store after
        // logging.
        ApplicationContext.Destination.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), LogCategory, font.__n4c2daf9430f5dc9c029f6472(), ApplicationContext.Index, string.Format(StringTable5.Lookup(-844114428), node.__n6ed92864f2115dc21e99fd5d()), true);
        if (ApplicationContext.Extra.__n40a05eb6d9950b9b72afda98())
        {
            return;
        }
        adjustments[code] = num;
    }
    protected enum RunKind : byte
    {
        Single,
        Range
    }
    /// <summary>
    /// Holds one code's original value and where it sits in the array, plus a position and
    /// adjustment that start at zero until they are set through the setters.
    /// </summary>
    protected class RunEntry
    {
        protected double BaseValue;
        public int GroupIndex;
        public int ItemIndex;
        protected uint Position;
        protected double Adjustment;
        protected RunWriter.RunKind Kind;
        public RunEntry(double baseValue, int groupIndex, int itemIndex)
        {
            this.BaseValue = baseValue;
            this.GroupIndex = groupIndex;
            this.ItemIndex = itemIndex;
            this.ResetState();
        }
        public uint GetPosition()
        {
            return this.Position;
        }
        public virtual double GetBaseValue()
        {
            return this.BaseValue;
        }
        public double GetAdjustment()
        {
            return this.Adjustment;
        }
        public void SetPosition(uint position)
        {
            this.Position = position;
        }
        public void SetAdjustment(double adjustment)
        {
            this.Adjustment = adjustment;
        }
        public RunWriter.RunKind GetKind()
        {
            return this.Kind;
        }
        protected void ResetState()
        {
            this.Position = 0u;
            this.Adjustment = 0.0;
            this.Kind = RunWriter.RunKind.Single;
        }
    }
    /// <summary>
    /// Orders range entries by ascending position, so WriteRunGroup can emit pieces from left to
    /// right.
    /// </summary>
    protected sealed class PositionComparer : IComparer<RunWriter.RangeRunEntry>
    {
        public int Compare(RunWriter.RangeRunEntry x, RunWriter.RangeRunEntry y)
        {
            return x.GetPosition().CompareTo(y.GetPosition());
        }
    }
    /// <summary>
    /// Entry for a code inside a range; every code of one range shares the same instance, and its
    /// base value is the range value.
    /// </summary>
    protected sealed class RangeRunEntry : RunWriter.RunEntry
    {
        public RunWriter.RunSpan Run;
        public RangeRunEntry(RunWriter.RunSpan run) : base(0.0, 0, 0)
        {
            this.Run = run;
            this.Position = 0u;
            this.Adjustment = 0.0;
            this.Kind = RunWriter.RunKind.Range;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override double GetBaseValue()
        {
            return this.Run.Value;
        }
    }
    /// <summary>
    /// Describes one range triple: its start index in the array as RunCount, its first and last
    /// code, and its shared value.
    /// </summary>
    protected sealed class RunSpan
    {
        public int RunCount;
        public uint StartPosition;
        public uint EndPosition;
        public double Value;
        public RunSpan(int runCount, uint startPosition, uint endPosition, double value)
        {
            this.RunCount = runCount;
            this.StartPosition = startPosition;
            this.EndPosition = endPosition;
            this.Value = value;
        }
    }
}
