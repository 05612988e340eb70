/*
 * Turns a cell's rows into numbered Segment3 objects, one block per Build call. The constructor
 * picks the blocks by mode: modes 1 and 2 each read one nested source, and mode 0 gathers the
 * blocks of every ReportNode child. It also sets which end of the whole sequence may get a first
 * or last flag. Build walks the shared iterator, and builtCount carries the numbering across
 * calls, so indices and flags span all blocks as one run.
 */
using System;
using System.Collections.Generic;

internal sealed class BlockBuilder2
{
    private int mode;
    private IValueCell<List<List<TrackNode>>> blocks;
    private bool markLast;
    private bool markFirst;
    private int builtCount;
    private int totalCount;

    public BlockBuilder2(CellValue cell, int mode)
    {
        this.mode = mode;
        switch (mode)
        {
            case 1:
                blocks = new ListIterator<List<List<TrackNode>>>(cell.efjt().cmcb());
                // totalCount is the row count over all blocks. Build compares it with builtCount
                // to spot the very last row.
                totalCount = CountRows(cell.efjt().cmcb());
                markFirst = true;
                if (!cell.efji() && !cell.efjg())
                {
                    markLast = true;
                }
                return;
            case 2:
                blocks = new ListIterator<List<List<TrackNode>>>(cell.efju().cmcb());
                totalCount = CountRows(cell.efju().cmcb());
                markLast = true;
                if (!cell.efjh() && !cell.efjg())
                {
                    markFirst = true;
                }
                return;
            case 0:
                List<List<List<TrackNode>>> collected = new List<List<List<TrackNode>>>();
                var children = cell.__n30c0901a0b0a748aaf319241();
                while (children.HasValue())
                {
                    Context child = children.__n777257a4aade83804885f52b();
                    if (child is ReportNode)
                    {
                        collected.AddRange(((ReportNode)child).cmcb());
                    }
                }
                totalCount = CountRows(collected);
                blocks = new ListIterator<List<List<TrackNode>>>(collected);
                if (!cell.efjh())
                {
                    markFirst = true;
                }
                if (!cell.efji())
                {
                    markLast = true;
                }
                return;
        }
        // Any mode other than 0, 1 or 2 ends here, with the mode number appended to the message.
        throw new ArgumentException(StringTable5.Lookup(-843834569) + mode);
    }

    private static int CountRows(IEnumerable<List<List<TrackNode>>> source)
    {
        int count = 0;
        foreach (List<List<TrackNode>> block in source)
        {
            count += block.Count;
        }
        return count;
    }

    internal Segment3[] Build()
    {
        // Returns null once every block has been taken, which ends the caller's loop.
        if (!blocks.HasValue())
        {
            return null;
        }
        List<List<TrackNode>> rows = blocks.GetValue();
        Segment3[] segments = new Segment3[rows.Count];
        int index = 0;
        IValueCell<List<TrackNode>> rowCursor = new ListIterator<List<TrackNode>>(rows);
        while (rowCursor.HasValue())
        {
            List<TrackNode> row = rowCursor.GetValue();
            builtCount++;
            // Example: blocks of 2 and 3 rows give totalCount 5. The first call yields indices 0
            // and 1, the second yields 2, 3 and 4. Only index 0 can get the first flag and only
            // index 4 the last.
            segments[index++] = new Segment3(builtCount - 1, mode, row, markLast && totalCount == builtCount, markFirst && builtCount == 1);
        }
        return segments;
    }
}
