/*
 * Text token whose formatting runs are held either as raw run bytes (data) or as a list of
 * CountedNode segments. Each run is 4 bytes: two UInt16 values read with BitConverter, giving the
 * start character index and then a style index. Reading stops at the first run whose start is at
 * or past the end of the text. ParseSegments and Load turn the bytes into segments with style
 * copies from the sheet's collection. BuildSegments returns the stored segments or derives a fresh
 * list from the bytes. ApplyRecords pushes both kinds of formatting into a target.
 */
using System;
using System.Collections;

internal sealed class SegmentedRecord : Token2
{
    private byte[] data;
    private ArrayList segments;

    internal SegmentedRecord(string text, byte[] data)
    {
        this.Text = text;
        this.data = data;
    }

    internal SegmentedRecord(string text, byte[] data, int offset)
    {
        this.Text = text;
        this.data = data;
        this.Offset = offset;
    }

    internal bool IsCompressed()
    {
        return false;
    }

    internal bool IsPlain()
    {
        return true;
    }

    internal byte[] Data()
    {
        return this.data;
    }

    internal void SetData(byte[] value)
    {
        this.data = value;
        // Clearing segments makes BuildSegments, which prefers segments, read the new bytes
        // instead of segments built from the old ones.
        this.segments = null;
    }

    internal ArrayList Segments()
    {
        return this.segments;
    }

    internal void SetSegments(ArrayList value)
    {
        this.segments = value;
    }

    internal bool HasData()
    {
        return (this.data != null);
    }

    internal void ApplyRecords(Cell cell, Cell2 target, FlagSet2 flags)
    {
        int num;
        // Segment formatting is applied first. Run bytes, if any are still present, are applied
        // after it.
        if ((this.segments != null) && (this.segments.Count > 0))
        {
            for (int j = 0; j < this.segments.Count; j++)
            {
                CountedNode node = (CountedNode)this.segments[j];
                NumericText.CopyFormattingTo(target, node.GetCachedNode(), flags);
            }
        }
        if ((this.data != null) && (this.data.Length > 0))
        {
            for (num = 0; num < this.data.Length; num = num + 4)
            {
                // The first run starting at or past the end of the text ends the whole method.
                if (BitConverter.ToUInt16(this.data, num) >= (this.Text.Length))
                {
                    return;
                }
                int xf = BitConverter.ToUInt16(this.data, num + 2);
                CellStyle style = cell.GetSheet().noh().GetItem(xf);
                NumericText.CopyFormattingTo(target, style, flags);
                // The style's index is looked up again after its formatting has been copied to the
                // target. The first two bytes of that int are written back over the run's style
                // field.
                xf = cell.GetSheet().noh().GetItemIndex(style);
                Array.Copy(BitConverter.GetBytes(xf), 0, this.data, num + 2, 2);
            }
        }
    }

    internal void CopyFrom(SegmentedRecord other, Cell cell)
    {
        // If other has already been loaded, its data is null, and this record ends up with an
        // empty segment list.
        this.ParseSegments(other.data, cell);
    }

    internal void ParseSegments(byte[] runs, Cell cell)
    {
        // The bytes are dropped in every case. Null runs give an empty list.
        this.data = null;
        if (runs != null)
        {
            int num;
            ArrayList al = new ArrayList();
            for (num = 0; num < runs.Length; num = num + 4)
            {
                int length = (int)BitConverter.ToUInt16(runs, num);
                // A run starting at or past the end stops the parse, and the segments gathered so
                // far are stored.
                if (length >= (this.Text.Length))
                {
                    this.SetSegments(al);
                    return;
                }
                // If the first run starts after character 0, a head segment from 0 takes its
                // formatting from the formula's annotations.
                if (((num == 0) && (length != 0)))
                {
                    CountedNode first = new CountedNode(0, length, cell.GetSheet().noh(), false);
                    first.GetCachedNode().CopyFrom(cell.GetFormula().Annotations());
                    al.Add(first);
                }
                int num2 = BitConverter.ToUInt16(runs, num + 2);
                int num3 = 0;
                // Each segment's second argument is the distance to the next run's start, or to
                // the end of the text for the last run. For text length 10 with runs starting at 2
                // and 6, the segments are (0,2), (2,4) and (6,4).
                if ((num + 4) >= runs.Length)
                {
                    num3 = this.Text.Length - length;
                }
                else
                {
                    num3 = (((int)BitConverter.ToUInt16(runs, num + 4)) - length);
                }
                CountedNode segment = new CountedNode(length, num3, cell.GetSheet().noh(), false);
                // The style index is used directly here, with none of the adjustment that
                // BuildSegments applies.
                segment.GetCachedNode().CopyFrom(cell.GetSheet().noh().GetItem(num2));
                al.Add(segment);
            }
            this.segments = al;
        }
        else
        {
            this.segments = new ArrayList();
        }
    }

    internal void Load(Cell cell)
    {
        this.ParseSegments(this.data, cell);
        this.data = null;
    }

    internal void CopySegmentsFrom(Cell source, SegmentedRecord record, Cell target)
    {
        // Segments come from record.BuildSegments on the source sheet, which can also insert a
        // head segment into record's own list. Each segment is then rebuilt against the target
        // sheet's collection, so the copies belong to the target.
        this.Text = record.Text;
        this.segments = new ArrayList();
        this.data = null;
        ArrayList al = record.BuildSegments(source.GetSheet().noh(), source);
        for (int j = 0; j < al.Count; j++)
        {
            CountedNode node = (CountedNode)al[j];
            CountedNode copy = new CountedNode(node.GetStartIndex(), node.GetEndIndex(), target.GetSheet().noh(), false);
            copy.GetCachedNode().CopyFrom(node.GetExistingNode());
            this.segments.Add(copy);
        }
    }

    internal ArrayList BuildSegments(SheetCollection styles, Cell cell)
    {
        if ((this.segments != null) && (this.segments.Count != 0))
        {
            // Works on the stored list itself: after MergeRanges over the cell text length, a head
            // segment from 0 is inserted when the first segment starts later. The same list object
            // is returned.
            RangeTables.MergeRanges(this.segments, cell.GetText().Length, cell.NewFormula().Annotations(), false);
            CountedNode node = (CountedNode)this.segments[0];
            if (node.GetStartIndex() != 0)
            {
                CountedNode head = new CountedNode(0, node.GetStartIndex(), styles, false);
                head.GetCachedNode().CopyFrom(cell.NewFormula().Annotations());
                this.segments.Insert(0, head);
            }
            return this.segments;
        }
        // Building from bytes leaves this record unchanged and returns a new list.
        if (this.data != null)
        {
            int num3;
            byte[] runs = this.data;
            ArrayList al = new ArrayList();
            for (num3 = 0; num3 < runs.Length; num3 = num3 + 4)
            {
                int num4 = (int)BitConverter.ToUInt16(runs, num3);
                if (num4 >= (this.Text.Length))
                {
                    // If the very first run already starts past the text, one segment covers the
                    // whole text with the formula's annotations.
                    if (num3 == 0)
                    {
                        CountedNode whole = new CountedNode(0, this.Text.Length, styles, false);
                        whole.GetCachedNode().CopyFrom(cell.GetFormula().Annotations());
                        al.Add(whole);
                    }
                    return al;
                }
                if (((num3 == 0) && (num4 != 0)))
                {
                    CountedNode first = new CountedNode(0, num4, styles, false);
                    first.GetCachedNode().CopyFrom(cell.GetFormula().Annotations());
                    al.Add(first);
                }
                int num5 = BitConverter.ToUInt16(runs, num3 + 2);
                int num6 = 0;
                if ((num3 + 4) >= runs.Length)
                {
                    num6 = this.Text.Length - num4;
                }
                else
                {
                    num6 = BitConverter.ToUInt16(runs, num3 + 4) - num4;
                }
                // Counts are clipped at the end of the text. A run at 6 whose next start is 15, in
                // 10 characters of text, gets 9 cut to 4. Zero-length runs are skipped.
                if ((num4 + num6) > this.Text.Length)
                {
                    num6 = this.Text.Length - num4;
                }
                if (num6 > 0)
                {
                    CellStyle style = null;
                    if (num5 < 0)
                    {
                        style = null;
                    }
                    else
                    {
                        // Style indexes above 4 are shifted down by one, so 7 reads item 6 while 4
                        // and below stay the same. An index still past the list falls back to item
                        // 0.
                        if (num5 > 4)
                        {
                            num5--;
                        }
                        if (num5 >= styles.GetItemList().Count)
                        {
                            style = (CellStyle)styles.GetItemList()[0];
                        }
                        else
                        {
                            style = (CellStyle)styles.GetItemList()[num5];
                        }
                    }
                    CountedNode segment = new CountedNode(num4, num6, styles, false);
                    if (style != null)
                    {
                        segment.GetCachedNode().CopyFrom(style);
                    }
                    al.Add(segment);
                }
            }
            return al;
        }
        return null;
    }

    internal bool Matches(string text, byte[] runs)
    {
        // Matching needs equal text content and byte-for-byte equal run data. A record whose bytes
        // were already consumed by Load never matches.
        if (((this.Text == text) && (this.data != null)))
        {
            byte[] own = this.data;
            if (own.Length == runs.Length)
            {
                bool flag = true;
                for (int i = 0; i < runs.Length; i++)
                {
                    if (own[i] != runs[i])
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
