/// <summary>
/// Finds earlier repeats of the input for dictionary compression using hash chains. The head array
/// maps a hash of two consecutive elements to the newest position inserted with that hash. The
/// chain table links each position to the previous one with the same hash. A position can be found
/// only after Insert has recorded it. FindMatch walks a chain from newest to oldest within maxDist
/// and keeps the longest match. FindExactMatch looks for a full-length repeat. The int[] and
/// IIndexable overloads run the same logic, and ClearTables resets both tables for reuse.
/// </summary>
internal sealed class HashChainMatchFinder : DisposableBase
{
    private readonly ChainTable chain;

    /// <summary>
    /// 262144 is 2^18 buckets, which matches Hash: a 32-bit value shifted right by 14 leaves 18
    /// bits, so keys fall in 0..262143.
    /// </summary>
    private readonly int[] head;

    private readonly int windowSize;

    public HashChainMatchFinder(int maxWindowSize)
    {
        // Chain slots start at -1, meaning no earlier position with the same hash.
        chain = new ChainTable(maxWindowSize, -1);
        head = new int[262144];
        NumberUtils.Fill(head, -1);
        windowSize = maxWindowSize;
    }

    public bool FindMatch(int absolutePosition, int[] input, int inputLength, int maxDist, int maxLength, out int bestDist, out int bestLength)
    {
        int length = 0;
        // maxLength limits how many chain candidates are examined, not the match length. i is
        // decremented before each candidate, so maxLength 3 checks at most 3 candidates.
        int i = maxLength;
        var distance = 0;

        // Candidates older than this bound are out of reach; for position 1000 and maxDist 256 the
        // walk stops below 744. The bound is never negative, so the -1 end marker also ends the
        // loop.
        var max_dist = absolutePosition > maxDist ? absolutePosition - maxDist : 0;
        // The walk stops early once a match reaches 256 elements, or the whole input length when
        // that is shorter.
        var best_matched_thresh = 256;
        if (inputLength < best_matched_thresh)
        {
            best_matched_thresh = inputLength;
        }

        var key = this.Hash(input, absolutePosition);
        var pos = this.head[key];
        while (pos >= max_dist)
        {
            if (--i < 0)
            {
                break;
            }

            // Passing the current best length as start lets MatchLength reject a candidate at once
            // if it differs at that element, since it could not be longer.
            var matched = this.MatchLength(input, pos, input, absolutePosition, length, inputLength);
            if (length < matched)
            {
                var dist = absolutePosition - pos;
                length = matched;
                distance = dist;
                if (matched >= best_matched_thresh)
                {
                    break;
                }
            }

            pos = this.chain[pos];
        }

        bestDist = distance;
        bestLength = length;
        // Matches shorter than 2 elements count as no match, though bestDist and bestLength are
        // still filled in.
        return length >= 2;
    }

    public bool FindMatch(int absolutePosition, IIndexable inputBytes, int inputLength, int maxDist, int maxLength, out int bestDist, out int bestLength)
    {
        int length = 0;
        int i = maxLength;
        var distance = 0;

        var max_dist = absolutePosition > maxDist ? absolutePosition - maxDist : 0;
        var best_matched_thresh = 256;
        if (inputLength < best_matched_thresh)
        {
            best_matched_thresh = inputLength;
        }

        var key = this.Hash(inputBytes, absolutePosition);
        var pos = this.head[key];
        while (pos >= max_dist)
        {
            if (--i < 0)
            {
                break;
            }

            var matched = this.MatchLength(inputBytes, pos, inputBytes, absolutePosition, length, inputLength);
            if (length < matched)
            {
                var dist = absolutePosition - pos;
                length = matched;
                distance = dist;
                if (matched >= best_matched_thresh)
                {
                    break;
                }
            }

            pos = this.chain[pos];
        }

        bestDist = distance;
        bestLength = length;
        return length >= 2;
    }

    public void FindExactMatch(int absolutePosition, int[] input, int inputLength, int maxDist, out int outDist)
    {
        var absolute_position = absolutePosition;
        var max_dist = absolutePosition > maxDist ? absolutePosition - maxDist : 0;
        var key = this.Hash(input, absolute_position);
        var pos = this.head[key];
        while (pos >= max_dist)
        {
            // The last element is checked first, and only a match covering all inputLength
            // elements ends the search.
            if (this.MatchLength(input, pos, input, absolute_position, inputLength - 1, inputLength) == inputLength)
            {
                break;
            }

            pos = this.chain[pos];
        }

        // If no exact match is found, pos ends below the bound, for example -1, so outDist exceeds
        // maxDist; with pos -1 it is absolutePosition + 1.
        outDist = absolutePosition - pos;
    }

    public void FindExactMatch(int absolutePosition, IIndexable inputBytes, int inputLength, int maxDist, out int outDist)
    {
        var absolute_position = absolutePosition;
        var max_dist = absolutePosition > maxDist ? absolutePosition - maxDist : 0;
        var key = this.Hash(inputBytes, absolute_position);
        var pos = this.head[key];
        while (pos >= max_dist)
        {
            if (this.MatchLength(inputBytes, pos, inputBytes, absolute_position, inputLength - 1, inputLength) == inputLength)
            {
                break;
            }

            pos = this.chain[pos];
        }

        outDist = absolutePosition - pos;
    }

    public void Insert(int[] input, int absolutePosition)
    {
        long key = this.Hash(input, absolutePosition);
        // Pushes the position onto the front of its bucket's list. Hash reads offset and offset+1,
        // so at least two elements must exist from here.
        this.chain[absolutePosition] = this.head[key];
        this.head[key] = absolutePosition;
    }

    public void Insert(IIndexable inputBytes, int absolutePosition)
    {
        long key = this.Hash(inputBytes, absolutePosition);
        this.chain[absolutePosition] = this.head[key];
        this.head[key] = absolutePosition;
    }

    public void ClearTables()
    {
        // Only the first windowSize chain slots are reset, and every head bucket goes back to -1.
        for (var i = 0; i < this.windowSize; i++)
        {
            this.chain[i] = -1;
        }

        for (var i = 0; i < 262144; i++)
        {
            this.head[i] = -1;
        }
    }

    protected override void DisposeManaged()
    {
        base.DisposeManaged();
    }

    private int MatchLength(int[] data1, int ptr1, int[] data2, int ptr2, int start, int maxLength)
    {
        int matched;

        // Assumes ptr1 + start and ptr2 + start are in range; counting then restarts from element
        // 0 up to maxLength.
        if (data1[ptr1 + start] != data2[ptr2 + start])
        {
            return 0;
        }

        for (matched = 0; matched < maxLength && data1[ptr1 + matched] == data2[ptr2 + matched]; matched++)
        {
        }

        return matched;
    }

    private int MatchLength(IIndexable data1, int ptr1, IIndexable data2, int ptr2, int start, int maxLength)
    {
        int matched;

        if (data1[ptr1 + start] != data2[ptr2 + start])
        {
            return 0;
        }

        for (matched = 0; matched < maxLength && data1[ptr1 + matched] == data2[ptr2 + matched]; matched++)
        {
        }

        return matched;
    }

    private long Hash(int[] data, int offset)
    {
        uint num = 0;
        int num2 = data[offset + 1];
        int num3 = data[offset];
        uint num4 = (uint)num3;
        // Mixes the two elements with wrapping multiply and add, then keeps the top 18 bits as the
        // bucket index.
        num = ((uint)(num2 * -962287725 + (int)(num4 * 1540483478u))) >> 14;
        return num;
    }

    private long Hash(IIndexable inputBytes, int offset)
    {
        uint num = 0;
        int num2 = inputBytes[offset + 1];
        int num3 = inputBytes[offset];
        uint num4 = (uint)num3;
        num = ((uint)(num2 * -962287725 + (int)(num4 * 1540483478u))) >> 14;
        return num;
    }
}
