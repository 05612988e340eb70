/// <summary>
/// Finds earlier repeats in a sequence of integers with hash chains. heads maps an 18-bit hash of
/// the two values at a position to the newest position inserted with that hash, and chain links
/// each position to the previous one in the same bucket, with -1 ending a chain. Insert pushes a
/// position onto its bucket, and FindMatch and FindDistanceForLength walk a bucket from newest to
/// oldest inside a window. Each int[] method has an IIndexedValues twin with the same logic.
/// Searching a position before inserting it keeps that position out of its own candidates.
/// </summary>
internal sealed class ContextModel : DisposableBase4
{
    public ContextModel(int size)
    {
        this.chain = new LargeArray((long)size, -1);
        this.heads = new int[262144];
        MathHelpers.Fill<int>(this.heads, -1);
        this.size = size;
    }

    /// <summary>
    /// Walks the bucket for the two values at position and keeps the longest match. The walk ends
    /// at the first candidate below minPosition (the -1 terminator included), after maxIterations
    /// candidates, or once a match reaches lengthLimit, the smaller of maxLength and 256. The outs
    /// are always set, but the result is true only for a length of at least 2.
    /// </summary>
    public bool FindMatch(int position, int[] values, int maxLength, int windowSize, int maxIterations, out int bestDistance, out int bestLength)
    {
        int current = position;
        int iterationsLeft = maxIterations;
        int length = 0;
        int distance = 0;
        // The window start is clamped at zero: position 100 with windowSize 40 gives 60, and
        // position 30 gives 0.
        int minPosition = ((position > windowSize) ? (position - windowSize) : 0);
        int lengthLimit = 256;
        bool result;
        if (maxLength < 256)
        {
            lengthLimit = maxLength;
        }
        for (int candidate = this.heads[(int)this.HashAt(values, current)]; candidate >= minPosition; candidate = (int)this.chain[candidate])
        {
            // The pre-decrement means maxIterations 3 examines exactly three candidates.
            if (--iterationsLeft < 0)
            {
                break;
            }
            // The current best length is passed as the probe. A candidate that differs at that
            // offset cannot beat the best, so it is rejected after one comparison.
            int candidateLength = this.MatchLength(values, candidate, values, current, length, maxLength);
            if (length < candidateLength)
            {
                length = candidateLength;
                distance = position - candidate;
                if (candidateLength >= lengthLimit)
                {
                    break;
                }
            }
        }
        bestDistance = distance;
        bestLength = length;
        result = (length >= 2);
        return result;
    }

    /// <summary>
    /// Same search as the int[] overload, over IIndexedValues.
    /// </summary>
    public bool FindMatch(int position, IIndexedValues values, int maxLength, int windowSize, int maxIterations, out int bestDistance, out int bestLength)
    {
        int current = position;
        int iterationsLeft = maxIterations;
        int length = 0;
        int distance = 0;
        int minPosition = ((position > windowSize) ? (position - windowSize) : 0);
        int lengthLimit = 256;
        bool result;
        if (maxLength < 256)
        {
            lengthLimit = maxLength;
        }
        for (int candidate = this.heads[(int)this.HashAt(values, current)]; candidate >= minPosition; candidate = (int)this.chain[candidate])
        {
            if (--iterationsLeft < 0)
            {
                break;
            }
            int candidateLength = this.MatchLength(values, candidate, values, current, length, maxLength);
            if (length < candidateLength)
            {
                length = candidateLength;
                distance = position - candidate;
                if (candidateLength >= lengthLimit)
                {
                    break;
                }
            }
        }
        bestDistance = distance;
        bestLength = length;
        result = (length >= 2);
        return result;
    }

    /// <summary>
    /// Picks the newest candidate in the window whose match is exactly length values long.
    /// MatchLength is capped at length and probed at length - 1, so candidates that differ at the
    /// last needed value are skipped cheaply. If none qualifies, candidate is left at the first
    /// value below minPosition and distance is computed from that.
    /// </summary>
    public void FindDistanceForLength(int position, int[] values, int length, int windowSize, out int distance)
    {
        int current = position;
        int minPosition = ((position > windowSize) ? (position - windowSize) : 0);
        int candidate;
        for (candidate = this.heads[(int)this.HashAt(values, current)]; candidate >= minPosition; candidate = (int)this.chain[candidate])
        {
            if (this.MatchLength(values, candidate, values, current, length - 1, length) == length)
            {
                break;
            }
        }
        distance = position - candidate;
    }

    public void FindDistanceForLength(int position, IIndexedValues values, int length, int windowSize, out int distance)
    {
        int current = position;
        int minPosition = ((position > windowSize) ? (position - windowSize) : 0);
        int candidate;
        for (candidate = this.heads[(int)this.HashAt(values, current)]; candidate >= minPosition; candidate = (int)this.chain[candidate])
        {
            if (this.MatchLength(values, candidate, values, current, length - 1, length) == length)
            {
                break;
            }
        }
        distance = position - candidate;
    }

    /// <summary>
    /// Links position in front of its bucket's old head. HashAt reads values[position + 1], so
    /// position needs one value after it.
    /// </summary>
    public void Insert(int[] values, int position)
    {
        long hash = this.HashAt(values, position);
        this.chain[position] = this.heads[(int)hash];
        this.heads[(int)hash] = position;
    }

    public void Insert(IIndexedValues values, int position)
    {
        long hash = this.HashAt(values, position);
        this.chain[position] = this.heads[(int)hash];
        this.heads[(int)hash] = position;
    }

    /// <summary>
    /// Sets size entries of chain and all 262144 heads back to -1, which empties every chain.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < this.size; i++)
        {
            this.chain[i] = -1;
        }
        for (int i = 0; i < 262144; i++)
        {
            this.heads[i] = -1;
        }
    }

    protected override void OnDisposing()
    {
        base.OnDisposing();
    }

    /// <summary>
    /// Returns 0 if the sequences differ at offset probe; otherwise it counts equal values from
    /// offset 0 up to maxLength. Example: probe 2 on 5,6,7,8 against 5,6,7,9 with maxLength 4
    /// passes the probe and returns 3.
    /// </summary>
    private int MatchLength(int[] first, int firstStart, int[] second, int secondStart, int probe, int maxLength)
    {
        int length = 0;
        if (first[firstStart + probe] != second[secondStart + probe])
        {
            return 0;
        }
        while (length < maxLength && first[firstStart + length] == second[secondStart + length])
        {
            length++;
        }
        return length;
    }

    private int MatchLength(IIndexedValues first, int firstStart, IIndexedValues second, int secondStart, int probe, int maxLength)
    {
        int length = 0;
        if (first[firstStart + probe] != second[secondStart + probe])
        {
            return 0;
        }
        while (length < maxLength && first[firstStart + length] == second[secondStart + length])
        {
            length++;
        }
        return length;
    }

    /// <summary>
    /// Mixes the value at position with the next one and shifts the 32-bit sum right by 14, keeping
    /// 18 bits. The result runs from 0 to 262143, one index per heads entry.
    /// </summary>
    private long HashAt(int[] values, int position)
    {
        int second = values[position + 1];
        uint first = (uint)values[position];
        return (long)(((uint)(second * -962287725 + (int)(first * 1540483478u))) >> 14);
    }

    private long HashAt(IIndexedValues values, int position)
    {
        int second = values[position + 1];
        int firstValue = values[position];
        uint first = (uint)firstValue;
        return (long)(((uint)(second * -962287725 + (int)(first * 1540483478u))) >> 14);
    }

    /// <summary>
    /// Per-position link to the previous position with the same hash, -1 at the end of a chain. It
    /// is indexed by position, so positions stay below size.
    /// </summary>
    private readonly LargeArray chain;

    /// <summary>
    /// Newest position per hash bucket, or -1 when the bucket is empty.
    /// </summary>
    private readonly int[] heads;

    private readonly int size;
}
