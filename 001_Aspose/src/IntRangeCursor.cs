/// <summary>
/// Cursor over the integer offsets covered by sorted runs [Starts[i], ends[i]), viewed through a
/// window of SpanLength positions starting at StartOffset; every value it reports is relative to
/// StartOffset. ComputeBounds finds the runs touching the window and the first and last covered
/// offsets. ApplyBounds stores these and leaves the cursor exhausted, so Reset or SeekValue must
/// position it before MoveNext is called. GetValueAt maps a single offset to InsideValue or
/// OutsideValue, and the copy constructors share the run arrays.
/// </summary>
internal sealed class IntRangeCursor : IndexRunRange
{
    /// <summary>
    /// Exclusive end of each run, parallel to Starts.
    /// </summary>
    private readonly int[] ends;
    /// <summary>
    /// First and last covered offsets in the window, relative to StartOffset; both are -1 when no
    /// run touches the window.
    /// </summary>
    private int firstValue;
    private int lastValue;
    /// <summary>
    /// Exclusive relative end of the run the cursor is in; position is the current offset.
    /// </summary>
    private int runEnd;
    private int position;
    public IntRangeCursor(ValueKind6 kind, ValueKind4 valueKind, FormulaValue2 outsideValue, FormulaValue2 insideValue, int[] starts, int[] runEnds, int offset, int length, bool flag, int extent, bool option) : this(kind, valueKind, outsideValue, insideValue, starts, runEnds, offset, length, flag, extent, option, ComputeBounds(starts, runEnds, offset, length))
    {
    }

    public IntRangeCursor(ValueKind6 kind, ValueKind4 valueKind, FormulaValue2 outsideValue, FormulaValue2 insideValue, int[] starts, int[] runEnds, int offset, int length, bool flag, int extent, bool option, int[] bounds) : base(kind, valueKind, outsideValue, insideValue, starts, flag, offset, length, extent, option, bounds)
    {
        ends = runEnds;
        ApplyBounds(bounds);
    }

    private IntRangeCursor(IntRangeCursor source) : base(source)
    {
        ends = source.ends;
        firstValue = source.firstValue;
        lastValue = source.lastValue;
        position = source.position;
        runEnd = source.runEnd;
    }

    private IntRangeCursor(IntRangeCursor source, int offset, int length, int[] bounds) : base(source, offset, length, bounds)
    {
        ends = source.ends;
        ApplyBounds(bounds);
    }

    protected override void RecalculateBounds()
    {
        int[] bounds = ComputeBounds(Starts, ends, StartOffset, SpanLength);
        SetRangeIndices(bounds);
        ApplyBounds(bounds);
    }

    /// <summary>
    /// bounds holds the first run index, the end run index, the first value and the last value.
    /// Setting CurrentIndex to EndIndex leaves the cursor exhausted.
    /// </summary>
    protected void ApplyBounds(int[] bounds)
    {
        firstValue = bounds[2];
        lastValue = bounds[3];
        CurrentIndex = EndIndex;
        runEnd = lastValue + 1;
    }

    protected override IndexRunRange CreateOffsetCopy(int offset, int length)
    {
        // The sub-window offset is absolute, so bounds are recomputed from StartOffset + offset.
        return new IntRangeCursor(this, StartOffset + offset, length, ComputeBounds(Starts, ends, StartOffset + offset, length));
    }

    public override Cursor2 Clone()
    {
        return new IntRangeCursor(this);
    }

    public override Cursor2 CloneWithExtent(EvalContext3 context)
    {
        return new IntRangeCursor(this);
    }

    /// <summary>
    /// A single run needs no search, because [firstValue, lastValue] is its covered span. Otherwise
    /// a binary search on the absolute position finds the preceding run. For example, with starts
    /// {2,10} and ends {5,14} at offset 0, value 4 follows run 0, whose end 5 &gt; 4, so it is
    /// inside; value 7 is outside.
    /// </summary>
    public override FormulaValue2 GetValueAt(int value)
    {
        if (lastValue < 0)
        {
            return OutsideValue;
        }

        if (value < firstValue || value > lastValue)
        {
            return OutsideValue;
        }

        if (FirstIndex + 1 == EndIndex)
        {
            return InsideValue;
        }

        value += StartOffset;
        int found = System.Array.BinarySearch<int>(Starts, FirstIndex, EndIndex - FirstIndex, value);
        if (found > -1)
        {
            return InsideValue;
        }

        found = -found - 1;
        if (found <= FirstIndex || ends[found - 1] <= value)
        {
            return OutsideValue;
        }

        return InsideValue;
    }

    /// <summary>
    /// Places position just before firstValue so the first MoveNext lands on it. With several runs,
    /// runEnd becomes the first run's relative end; with one run, it keeps lastValue + 1.
    /// </summary>
    public override void Reset()
    {
        CurrentIndex = FirstIndex;
        if (lastValue < 0)
        {
            position = 0;
            return;
        }

        position = firstValue - 1;
        if (FirstIndex + 1 < EndIndex)
        {
            runEnd = ends[FirstIndex] - StartOffset;
        }
    }

    /// <summary>
    /// Steps within the current run; at its end, jumps to the next run's start and clamps that
    /// run's end to lastValue + 1 so iteration stops at the window edge.
    /// </summary>
    public override bool MoveNext()
    {
        position++;
        if (position < runEnd)
        {
            return true;
        }

        CurrentIndex++;
        if (CurrentIndex >= EndIndex)
        {
            return false;
        }

        position = Starts[CurrentIndex] - StartOffset;
        runEnd = System.Math.Min(ends[CurrentIndex] - StartOffset, lastValue + 1);
        return true;
    }

    /// <summary>
    /// Moves to the smallest covered offset not below value. The current run is tried first, and
    /// binary search is used only when value lies outside it: backward over earlier runs, or
    /// forward over later ones.
    /// </summary>
    public override bool SeekValue(int value)
    {
        if (value > lastValue)
        {
            CurrentIndex = EndIndex;
            return false;
        }

        if (FirstIndex + 1 == EndIndex)
        {
            CurrentIndex = FirstIndex;
            position = System.Math.Max(firstValue, value);
            return true;
        }

        if (value <= firstValue)
        {
            CurrentIndex = FirstIndex;
            position = firstValue;
            runEnd = ends[CurrentIndex] - StartOffset;
            return true;
        }

        if (CurrentIndex < EndIndex)
        {
            if (value < runEnd)
            {
                if (value >= Starts[CurrentIndex] - StartOffset)
                {
                    position = value;
                    return true;
                }

                // value lies in the gap before the current run, so that run's start is the answer.
                if (CurrentIndex == FirstIndex || value >= ends[CurrentIndex - 1] - StartOffset)
                {
                    position = Starts[CurrentIndex] - StartOffset;
                    return true;
                }

                CurrentIndex = System.Array.BinarySearch<int>(Starts, FirstIndex, CurrentIndex - FirstIndex, value + StartOffset);
            }
            else if (value == runEnd)
            {
                // value equals the current run's exclusive end, so the answer is the next run's
                // start.
                CurrentIndex++;
                if (CurrentIndex >= EndIndex)
                {
                    return false;
                }

                position = Starts[CurrentIndex] - StartOffset;
                runEnd = ends[CurrentIndex] - StartOffset;
                return true;
            }
            else
            {
                CurrentIndex++;
                if (CurrentIndex == EndIndex)
                {
                    return false;
                }

                CurrentIndex = System.Array.BinarySearch<int>(Starts, CurrentIndex, EndIndex - CurrentIndex, value + StartOffset);
            }
        }
        else
        {
            CurrentIndex = System.Array.BinarySearch<int>(Starts, FirstIndex, EndIndex - FirstIndex, value + StartOffset);
        }

        if (CurrentIndex > -1)
        {
            position = Starts[CurrentIndex] - StartOffset;
            runEnd = ends[CurrentIndex] - StartOffset;
            return true;
        }

        // The insertion point follows the run that may contain value. With starts {2,10} and ends
        // {5,14}, seeking 4 stays in run 0 at 4, because 5 > 4; seeking 7 moves to run 1 at 10.
        CurrentIndex = -CurrentIndex - 1;
        runEnd = ends[CurrentIndex - 1] - StartOffset;
        if (runEnd > value)
        {
            CurrentIndex--;
            position = value;
        }
        else
        {
            position = Starts[CurrentIndex] - StartOffset;
            runEnd = ends[CurrentIndex] - StartOffset;
        }

        return true;
    }

    public override int CurrentOffset()
    {
        return position;
    }

    public override int FirstValue()
    {
        return firstValue;
    }

    public override int LastValue()
    {
        return lastValue;
    }

    internal static int[] ComputeBounds(int[] starts, int[] runEnds, int offset, int length)
    {
        int[] bounds = new int[4];
        ComputeBoundsInto(starts, runEnds, offset, length, bounds);
        return bounds;
    }

    /// <summary>
    /// A run that starts before offset but ends after it is pulled in, making the first value 0.
    /// The last value is clamped to length - 1. For example, with starts {2,10}, ends {5,14},
    /// offset 3, length 10 and run indexes 1 and 2: bounds[3] = min(11, 10) - 1 = 9, and run 0
    /// ending at 5 &gt; 3 makes bounds[0] 0 and bounds[2] 0.
    /// </summary>
    internal static void ComputeBoundsInto(int[] starts, int[] runEnds, int offset, int length, int[] bounds)
    {
        ComputeRangeInto(starts, offset, length, bounds);
        int first = bounds[0];
        if (first == bounds[1])
        {
            if (first > 0 && runEnds[first - 1] > offset)
            {
                first--;
                bounds[0]--;
                bounds[2] = 0;
                bounds[3] = System.Math.Min(runEnds[first] - offset, length) - 1;
            }
            else
            {
                // No run touches the window, so -1 marks the range as empty; Reset and GetValueAt
                // test for this through lastValue < 0.
                bounds[2] = -1;
                bounds[3] = -1;
            }
        }
        else
        {
            bounds[3] = System.Math.Min(runEnds[bounds[1] - 1] - offset, length) - 1;
            if (first > 0 && runEnds[first - 1] > offset)
            {
                bounds[0]--;
                bounds[2] = 0;
            }
            else
            {
                bounds[2] = starts[first] - offset;
            }
        }
    }
}
