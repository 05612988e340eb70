/*
 * Rewrites a font's list of glyph widths and hands the result to the font file. Each item in the
 * list is either a start code followed by an array of widths, or a first code, a last code and one
 * shared width. BuildSegmentMap walks the list and maps every code to an entry that remembers
 * where its width lives. BuildTracks then writes per-code values back in place for array entries,
 * replaces each range triple with the pieces AppendRangeTrack produces, and appends the per-code
 * corrections that ApplyCorrection gathers.
 */
using System;
using System.Collections.Generic;

internal abstract partial class AnimationTrackBase : OperationBase
{
    /// <summary>
    /// Default width that ApplyCorrection fetches lazily; 0 means it has not been fetched yet, so a
    /// default of 0 is fetched again on every call.
    /// </summary>
    protected int cachedMaxValue;

    protected AnimationTrackBase(SignatureSlot slot, string name) : base(slot, name)
    {
        cachedMaxValue = 0;
    }

    protected void BuildTracks(List<KeyEntry> entries, Dictionary<uint, List<RangeEntry>> ranges, Dictionary<uint, double> corrections, IMutableNodeList widths, FontFile fontFile)
    {
        // Only Single entries are edited in place: sourceIndex points at the nested array and
        // sourceOffset at the item inside it. This runs before any removal, while the recorded
        // indexes still match the list.
        foreach (KeyEntry entry in entries)
        {
            if (entry.GetKind() != EntryKind.Single)
                continue;
            IMutableNodeList values = widths[entry.sourceIndex] as IMutableNodeList;
            if (values == null)
                continue;
            values[entry.sourceOffset] = PdfObjectFactory.CreateRealNumber(entry.GetInterpolatedValue());
        }
        // Each range group appends its replacement pieces at the end of the list and returns the
        // index of its original triple.
        List<int> positions = new List<int>();
        foreach (uint key in ranges.Keys)
            positions.Add(AppendRangeTrack(ranges[key], widths));
        // Removal runs from the highest index down and deletes +2, +1, then the start, so triples
        // not yet removed keep their indexes; the appended pieces sit after all of them and only
        // shift down.
        positions.Sort();
        for (int i = positions.Count - 1; i > -1; i--)
        {
            widths.RemoveAt(positions[i] + 2);
            widths.RemoveAt(positions[i] + 1);
            widths.RemoveAt(positions[i]);
        }
        // Corrections go last, each as a code followed by a one-item array.
        foreach (uint key in corrections.Keys)
            WriteKeyValue(widths, key, corrections[key]);
        fontFile.SetGlyphAdvances(widths);
    }

    /// <summary>
    /// All entries are taken to share the span of the first one. Example: span 10..20 with width
    /// 500 and entries at keys 12 and 13 writes 10 11 500, then 12 [v12], nothing for 13..12, then
    /// 13 [v13], then 14 20 500.
    /// </summary>
    protected int AppendRangeTrack(List<RangeEntry> entries, IMutableNodeList widths)
    {
        SpanInfo span = entries[0].span;
        // Sorts the caller's list in place.
        entries.Sort(new SegmentOrderComparer());
        uint start = span.StartKey;
        // When the first key equals the span start, no leading segment is written.
        uint end = entries[0].GetKeyTime() - 1u;
        if (entries[0].GetKeyTime() > start)
            WriteSegment(widths, start, end, span);
        // Between two adjacent keys, start exceeds end and WriteSegment writes nothing; after the
        // last key, the gap runs to the span end.
        for (int i = 0; i < entries.Count; i++)
        {
            RangeEntry entry = entries[i];
            WriteKeyValue(widths, entry.GetKeyTime(), entry.GetInterpolatedValue());
            start = entry.GetKeyTime() + 1u;
            end = i < entries.Count - 1 ? entries[i + 1].GetKeyTime() - 1u : span.EndKey;
            WriteSegment(widths, start, end, span);
        }
        // The original triple's index, which BuildTracks uses to remove it.
        return span.Position;
    }

    /// <summary>
    /// Writes a code followed by a one-item width array; the list itself is cast to DocumentContext
    /// to create that array.
    /// </summary>
    protected void WriteKeyValue(IMutableNodeList widths, uint key, double value)
    {
        widths.Add(PdfObjectFactory.CreateLongNumber((long)key));
        double[] values = new double[] { value };
        widths.Add(PdfObjectFactory.CreateNumberArray((DocumentContext)widths, values));
    }

    protected void WriteRange(IMutableNodeList widths, uint first, uint last, double value)
    {
        widths.Add(PdfObjectFactory.CreateLongNumber((long)first));
        widths.Add(PdfObjectFactory.CreateLongNumber((long)last));
        widths.Add(PdfObjectFactory.CreateRealNumber(value));
    }

    /// <summary>
    /// Writes a range triple for two or more codes, a one-item array for exactly one code, and
    /// nothing when first is greater than last.
    /// </summary>
    protected void WriteSegment(IMutableNodeList widths, uint first, uint last, SpanInfo span)
    {
        if (first < last)
        {
            WriteRange(widths, first, last, span.Value);
            return;
        }
        if (first == last)
            WriteKeyValue(widths, first, span.Value);
    }

    /// <summary>
    /// An item followed by a number starts a three-item triple; otherwise the next item is an array
    /// and the pair takes two items. A later item overwrites an earlier one for the same code.
    /// </summary>
    protected Dictionary<uint, KeyEntry> BuildSegmentMap(IMutableNodeList widths)
    {
        int index;
        Dictionary<uint, KeyEntry> map = new Dictionary<uint, KeyEntry>();
        index = 0;
        while (index < widths.GetCount())
        {
            uint first = widths[index].GetSm().ToUInt32();
            if (widths[index + 1].HasSm())
            {
                uint last = widths[index + 1].GetSm().ToUInt32();
                double width = widths[index + 2].GetSm().ToDouble();
                AddRangeEntries(first, last, width, index, map);
                index += 3;
                continue;
            }
            else
            {
                IMutableNodeList values = widths[index + 1].GetSdl();
                // The position passed is the array's own index, which BuildTracks later casts back
                // to a list.
                AddArrayEntries(first, values, index + 1, map);
            }
            index += 2;
        }
        return map;
    }

    private void AddRangeEntries(uint first, uint last, double width, int position, Dictionary<uint, KeyEntry> map)
    {
        // One RangeEntry, and with it one SpanInfo, is shared by every code of the range.
        RangeEntry entry = new RangeEntry(new SpanInfo(position, first, last, width));
        if (first > last)
            return;
        // The end test comes after the store, so a last of uint.MaxValue ends the loop instead of
        // wrapping key to 0.
        for (uint key = first; ; key++)
        {
            map[key] = entry;
            if (key == last)
                break;
        }
    }

    private void AddArrayEntries(uint first, IMutableNodeList values, int position, Dictionary<uint, KeyEntry> map)
    {
        int index = 0;
        while (index < values.GetCount())
        {
            IStreamObject item = values[index];
            // Codes count up from first: with first 40 and three widths the keys are 40, 41 and
            // 42, each remembering its offset in the array.
            uint key = first + (uint)index;
            map[key] = new KeyEntry(item.GetSm().Resolve(), position, index);
            index++;
        }
    }

    protected void ApplyCorrection(uint code, Dictionary<uint, double> corrections, IContentNode node, IDocumentNode3 font, PdfFontWrapper wrapper)
    {
        // With no CMap or an identity CMap, the code itself is the glyph key; otherwise the mapped
        // value is.
        SymbolKey key = new SymbolKey((uint)(node.GetCMap() == null || node.GetCMap().IsIdentity() ? (int)code : node.GetCMap().Map((int)code)));

        if (key == (object)SymbolKey.GetEmpty())
            return;
        double width = UnitMath.Measure((IDocumentNode3)(font as OpenTypeFont), (GlyphInfo)key);

        // A measured -1 (within 0.1) or a converted width near 0 ends the call without a
        // correction.
        if (CommonHelpers.IsWithinTolerance(width, -1d, 0.1))
            return;

        width = UnitMath.ConvertToUnits(width, font);

        if (CommonHelpers.IsWithinTolerance(width, 0d, 0.1))
            return;

        if (cachedMaxValue == 0)
        {
            cachedMaxValue = node.FontSize().GetDefaultWidth();
        }

        // A width equal to the default needs no correction.
        if (width == cachedMaxValue)
            return;

        // The mismatch is reported before the report-only check, so it is reported even when
        // nothing is changed.
        owner.Options.Report(StringDecoder2.GetString(1580487510), resourceName, wrapper.GetName(), owner.PageIndex,
            string.Format(StringDecoder2.GetString(1581145485), (object)node.GetLayer()), true);

        if (owner.Layout.IsReportOnly())
            return;

        // Repeated calls for the same code keep the last width.
        corrections[code] = width;
    }

    /// <summary>
    /// Describes one range triple: its index in the list, its first and last code, and its shared
    /// width.
    /// </summary>
    protected sealed class SpanInfo
    {
        public int Position;
        public uint StartKey;
        public uint EndKey;
        public double Value;

        public SpanInfo(int position, uint startKey, uint endKey, double value)
        {
            Position = position;
            StartKey = startKey;
            EndKey = endKey;
            Value = value;
        }
    }

    protected sealed class SegmentOrderComparer : IComparer<RangeEntry>
    {
        /// <summary>
        /// Orders by ascending key; equal keys get no set order, because List.Sort is not stable.
        /// </summary>
        public int Compare(RangeEntry x, RangeEntry y)
        {
            return x.GetKeyTime().CompareTo(y.GetKeyTime());
        }
    }

    protected partial class KeyEntry
    {
        protected double rawValue;
        public int sourceIndex;
        public int sourceOffset;
        protected uint keyTime;
        protected double interpolatedValue;
        /// <summary>
        /// Single after ResetState and Range only in RangeEntry; BuildTracks edits only Single
        /// entries in place.
        /// </summary>
        protected EntryKind kind;

        public KeyEntry(double rawValue, int sourceIndex, int sourceOffset)
        {
            this.rawValue = rawValue;
            this.sourceIndex = sourceIndex;
            this.sourceOffset = sourceOffset;
            // keyTime and interpolatedValue stay 0 until SetKeyTime and SetInterpolatedValue
            // assign them.
            ResetState();
        }

        public uint GetKeyTime()
        {
            return keyTime;
        }

        public virtual double GetValue()
        {
            return rawValue;
        }

        public double GetInterpolatedValue()
        {
            return interpolatedValue;
        }

        public void SetKeyTime(uint value)
        {
            keyTime = value;
        }

        public void SetInterpolatedValue(double value)
        {
            interpolatedValue = value;
        }

        public EntryKind GetKind()
        {
            return kind;
        }

        protected void ResetState()
        {
            keyTime = 0u;
            interpolatedValue = 0d;
            kind = EntryKind.Single;
        }
    }

    protected sealed class RangeEntry : KeyEntry
    {
        public SpanInfo span;

        public RangeEntry(SpanInfo span)
        {
            this.span = span;
            keyTime = 0u;
            interpolatedValue = 0d;
            kind = EntryKind.Range;
        }

        /// <summary>
        /// Range entries report the span's shared width rather than a raw value of their own.
        /// </summary>
        public override double GetValue()
        {
            return span.Value;
        }
    }
}
