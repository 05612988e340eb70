/*
 * Splits a list of records into runs of neighbours whose offsets moved the same way, then walks
 * each run as a sequence of indexes. FindRuns looks only at unaligned records whose current offset
 * differs from their start. A change of direction closes one run and opens the next. Runs that
 * moved forward are walked from last index to first; the others are walked from first to last.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class RunEnumerator : IEnumerable<int>, IEnumerator<int> {
    private readonly int step;
    private readonly int last;
    private readonly int origin;

    private int current;

    private RunEnumerator(int sign, int start, int end) {
        int first;

        if (sign == 1) {
            first = end;
            last = start;
        }
        else if (sign == -1) {
            first = start;
            last = end;
        }
        else {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510299606));
        }

        // Starting one step before the first index makes the first MoveNext land on it. Sign 1
        // with start 2 and end 5 gives step -1 and origin 6, and yields 5, 4, 3, 2.
        step = -sign;
        origin = first - step;
        current = origin;
    }

    public int Current {
        get {
            return current;
        }
    }

    object IEnumerator.Current {
        get {
            return Current;
        }
    }

    public static List<RunEnumerator> FindRuns(AttachmentSynchronizer fontInclusions) {
        List<AlignedRecord> tables = fontInclusions.GetItems();

        var bounds = new List<RunEnumerator>();

        int direction = 0;
        // Index 0 is never examined, and the first run begins at 1 even when leading records were
        // skipped.
        int start = 1;
        for (int index = 1; index < tables.Count; index++) {
            AlignedRecord table = tables[index];

            if (table.Alignment() == false) {
                int sign = Math.Sign((long)table.CurrentOffset() - (long)table.StartOffset());

                if (sign != 0 && direction != sign) {
                    if (direction == 0) {
                        direction = sign;
                    }
                    else {
                        bounds.Add(new RunEnumerator(direction, start, index - 1));
                        direction = sign;
                        start = index;
                    }
                }
            }
        }

        if (direction != 0) {
            bounds.Add(new RunEnumerator(direction, start, tables.Count - 1));
        }

        return bounds;
    }

    /// <summary>
    /// The run is its own enumerator, so a second foreach resumes where the first stopped unless
    /// Reset is called before it.
    /// </summary>
    public IEnumerator<int> GetEnumerator() {
        return this;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.
    GetEnumerator() {
        return GetEnumerator();
    }

    public bool MoveNext() {
        current += step;

        return (step > 0 && current <= last) || (step < 0 && !(current <
        last));
    }

    public void Reset() {
        current = origin;
    }

    public void Dispose() {
        GC.SuppressFinalize(this);
    }
}
