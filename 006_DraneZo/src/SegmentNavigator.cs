using System.Collections.Generic;

/// <summary>
/// Keeps lines of segments with a running total of their widths, and one cursor that the advance,
/// seek and split methods move through them.
/// </summary>
internal sealed class SegmentNavigator
{
    private List<List<IGraphicsState2>> lines;
    /// <summary>
    /// offsets[i] is the total width of lines 0..i, so it is never decreasing and its last entry is
    /// the total. Widths 3, 5 and 2 give 3, 8 and 10.
    /// </summary>
    private List<int> offsets;
    private bool marked;
    /// <summary>
    /// The index of the first line added by the current round of BuildLines. It is only meaningful
    /// while marked is true.
    /// </summary>
    private int markIndex;
    private IntVector3 source;
    private MatchState cursor;

    public SegmentNavigator(IntVector3 source)
    {
        this.source = source;
        cursor = new MatchState(this);
    }

    public void Reset()
    {
        lines = null;
        offsets = null;
        marked = false;
        markIndex = 0;
        cursor.Reset();
    }

    public MatchState GetCursor()
    {
        return cursor;
    }

    public IntVector3 GetSource()
    {
        return source;
    }

    /// <summary>
    /// Returns 0 both before any lines exist and after they have been emptied.
    /// </summary>
    public int TotalCount()
    {
        if (offsets == null || offsets.Count == 0)
        {
            return 0;
        }
        return offsets[offsets.Count - 1];
    }

    public bool HasLines()
    {
        if (lines == null)
        {
            return false;
        }
        return lines.Count > 0;
    }

    public void ClearMarked()
    {
        marked = false;
    }

    public bool IsMarked()
    {
        return marked;
    }

    /// <summary>
    /// Appends lines and extends the running totals. The first call after a reset or ClearMarked
    /// records where the newly added lines begin.
    /// </summary>
    public void BuildLines(List<List<IGraphicsState2>> newLines)
    {
        if (lines == null)
        {
            lines = new List<List<IGraphicsState2>>();
            offsets = new List<int>();
        }
        if (!marked)
        {
            marked = true;
            markIndex = lines.Count;
        }
        List<IGraphicsState2> line;
        int width;
        OperandBase operand;
        IQueue<List<IGraphicsState2>> lineCursor = new ListCursor3<List<IGraphicsState2>>(newLines);
        while (lineCursor.MoveNext())
        {
            line = lineCursor.Next();
            // Runs before the width is summed, so the width covers the segments as they are after
            // processing.
            SegmentMerger2.ProcessSequence(line);
            width = 0;
            lines.Add(line);
            IQueue<IGraphicsState2> itemCursor = new ListCursor3<IGraphicsState2>(line);
            while (itemCursor.MoveNext())
            {
                operand = (OperandBase)itemCursor.Next();
                if (operand.CanHaveChildren() || operand.IsReplaced())
                {
                    // Only segments that can have children or are replaced add width. Other
                    // segments count as zero.
                    width += operand.GetOperand();
                }
            }
            // Must come after lines.Add but before the next line, because TotalCount still reads
            // the previous total here.
            offsets.Add(TotalCount() + width);
        }
    }

    public void CopyCursorFrom(MatchState other)
    {
        cursor.Index = other.Index;
        cursor.End = other.End;
        cursor.Start = other.Start;
    }

    public bool CanAdvance()
    {
        return cursor.Index < TotalCount();
    }

    /// <summary>
    /// Assumes lines is not null, so BuildLines must have run first.
    /// </summary>
    public int RowsRemaining()
    {
        return lines.Count - 1 - cursor.Start;
    }

    public bool HasNextColumn()
    {
        return cursor.End < lines[cursor.Start].Count - 1;
    }

    public List<IGraphicsState2> GetRow(int index)
    {
        if (lines == null)
        {
            return null;
        }
        return lines[index];
    }

    /// <summary>
    /// Moves forward from `from` by at most `limit` width and breaks only at word boundaries.
    /// Returns the width covered, 0 if nothing fits, and puts the cursor at the result.
    /// </summary>
    public int AdvanceBy(MatchState from, int limit, bool ignoreMark)
    {
        if (limit <= 0)
        {
            cursor.Index = from.GetIndex();
            return 0;
        }
        int line;
        int width = 0;
        int item;
        OperandBase operand;
        IQueue<IGraphicsState2> items;
        bool started = false;
        line = from.Start;
        item = from.End;
        // Line -1 means "before the first line". If from sits on the last item of its line, the
        // walk starts at the next line.
        if (line == -1 || item == lines[line].Count - 1)
        {
            line++;
            item = 0;
        }
        else
        {
            item++;
        }
        if (lines.Count - 1 > line)
        {
            // Unless ignoreMark is set, the walk skips straight to the start of the lines added by
            // the latest BuildLines.
            if (!ignoreMark && IsMarked() && markIndex > 0)
            {
                width = offsets[markIndex - 1] - from.Index;
                line = markIndex;
                item = 0;
            }
            // Whole lines are taken while they fit. With offsets 3, 8, 10, from.Index 0 and limit
            // 9, this takes lines 0 and 1 for a width of 8.
            while (line < lines.Count && offsets[line] - from.Index <= limit)
            {
                width = offsets[line] - from.Index;
                started = true;
                line++;
                item = 0;
            }
            if (line == lines.Count)
            {
                // Every remaining line fits, so the result is the end of the last line.
                MoveToEnd();
                return width;
            }
        }
        items = new ListCursor3<IGraphicsState2>(lines[line], item);
        int advanced = 0;
        int endItem = -1;
        int breakItem = -1;
        // Each pass extends by one word and keeps the last width that still fit. Overshooting
        // leaves advanced at the previous word end.
        while (!started || width <= limit)
        {
            if (!started)
            {
                started = true;
            }
            else
            {
                advanced = width;
                endItem = breakItem;
            }
            bool inWord = false;
            while (items.MoveNext())
            {
                operand = (OperandBase)items.Next();
                if (operand.CanHaveChildren())
                {
                    width += operand.GetOperand();
                    inWord = true;
                }
                else if (operand.IsReplaced())
                {
                    // A replaced segment that follows word content ends the word. The break is
                    // placed before it, so it is not counted.
                    if (inWord)
                    {
                        breakItem = items.GetPosition();
                        break;
                    }
                    width += operand.GetOperand();
                }
                else if (operand.ReadFirstOperand() < OperandBase.DefaultLimit)
                {
                    breakItem = items.GetPosition();
                    break;
                }
            }
        }
        if (advanced > 0)
        {
            // When no break was found inside a line, the result ends on the last item of the line
            // before it.
            cursor.Start = endItem != -1 ? line : line - 1;
            cursor.End = endItem != -1 ? endItem : lines[cursor.Start].Count - 1;
        }
        cursor.Index = from.GetIndex() + advanced;
        return advanced;
    }

    /// <summary>
    /// Advances by whole lines only. The cursor ends on the last line that fits, or just before
    /// from.Start + 1 if none fit.
    /// </summary>
    public int SeekForward(MatchState from, int limit)
    {
        int advanced = 0;
        int line = from.Start + 1;
        for (; line < lines.Count && offsets[line] - from.Index <= limit; line++)
        {
            advanced = offsets[line] - from.Index;
        }
        cursor.Start = line - 1;
        cursor.Index = from.Index + advanced;
        return advanced;
    }

    public void MoveToEnd()
    {
        cursor.Index = TotalCount();
        cursor.Start = lines.Count - 1;
        cursor.End = lines[cursor.Start].Count - 1;
    }

    /// <summary>
    /// Only the count of `removed` is used: that many lines are dropped from the end.
    /// </summary>
    public void RemoveLastLines(List<List<IGraphicsState2>> removed)
    {
        for (int i = 0; i < removed.Count; i++)
        {
            lines.RemoveAt(lines.Count - 1);
            offsets.RemoveAt(offsets.Count - 1);
        }
    }

    /// <summary>
    /// Cuts the run into spans of at most `limit` width each. A new span starts when neither a
    /// whole line nor a word fits. The last span always covers the rest up to TotalCount.
    /// </summary>
    public void SplitRuns(Document2.DocumentSpan span, Document2 document, int limit)
    {
        cursor.Index = span.Position.GetIndex();
        cursor.Start = span.Position.GetStart();
        cursor.End = span.Position.GetEnd();
        int remaining = limit;
        int advanced = 0;
        Document2.DocumentSpan current = span;
        Document2.DocumentSpan next;
        while (cursor.Index < TotalCount())
        {
            if (cursor.Index == offsets[cursor.Start])
            {
                // At the end of its line, the cursor moves to just before the first item of the next line.
                cursor.Start++;
                cursor.End = -1;
            }
            else if (offsets[cursor.Start] - cursor.Index <= remaining)
            {
                remaining -= offsets[cursor.Start] - cursor.Index;
                cursor.Index = offsets[cursor.Start];
                cursor.End = lines[cursor.Start].Count - 1;
            }
            else if ((advanced = AdvanceBy(cursor, remaining, true)) > 0)
            {
                remaining -= advanced;
            }
            else
            {
                // The span being closed gets the width consumed since its start. A fresh span
                // follows it at the next index.
                next = (Document2.DocumentSpan)document.CreateSpan(span.Parent, current.SpanIndex + 1, 1, cursor.Index - current.Position.GetIndex(), 0, 0, 0d, 0, 0, 0, 0d, (DefaultFlags.SpanOptions)current);
                document.InsertSpan(next.SpanIndex, next);
                document.ReplaceSpan(current.SpanIndex, current);
                current = next;
                remaining = limit;
            }
        }
        Document2.DocumentSpan last = (Document2.DocumentSpan)document.CreateSpan(span.Parent, current.SpanIndex + 1, 1, TotalCount() - current.Position.GetIndex(), 0, 0, 0d, 0, 0, 0, 0d, (DefaultFlags.SpanOptions)current);
        document.InsertSpan(last.SpanIndex, last);
        document.ReplaceSpan(current.SpanIndex, current);
    }

    /// <summary>
    /// Same as SplitRuns but works in whole lines, using LinePosition.
    /// </summary>
    public void SplitRunsByOffset(Document2.DocumentSpan span, Document2 document, int limit)
    {
        cursor.Index = span.LinePosition.GetIndex();
        cursor.Start = span.LinePosition.GetStart();
        int remaining = limit;
        Document2.DocumentSpan current = span;
        Document2.DocumentSpan next;
        while (cursor.Index < TotalCount())
        {
            // Reads the next line's total. This relies on the cursor never reaching the last line
            // while Index is below the total.
            if (offsets[cursor.Start + 1] - cursor.Index <= remaining)
            {
                cursor.Start++;
                remaining -= offsets[cursor.Start] - cursor.Index;
                cursor.Index = offsets[cursor.Start];
            }
            else
            {
                // Each line crossed since the span began adds 10000 to the offset of the new span.
                next = (Document2.DocumentSpan)document.CreateSpan(span.Parent, current.SpanIndex + 1, 1, cursor.Index - current.LinePosition.GetIndex(), 0, 0, 0d, 0, 0, 0, current.Offset + (cursor.Start - current.LinePosition.Start) * 10000, (DefaultFlags.SpanOptions)current);
                document.InsertSpan(next.SpanIndex, next);
                document.ReplaceSpan(current.SpanIndex, current);
                current = next;
                remaining = limit;
            }
        }
        Document2.DocumentSpan last = (Document2.DocumentSpan)document.CreateSpan(span.Parent, current.SpanIndex + 1, 1, TotalCount() - current.LinePosition.GetIndex(), 0, 0, 0d, 0, 0, 0, current.Offset + (cursor.Start - current.LinePosition.Start) * 10000, (DefaultFlags.SpanOptions)current);
        document.InsertSpan(last.SpanIndex, last);
        document.ReplaceSpan(current.SpanIndex, current);
    }
}
