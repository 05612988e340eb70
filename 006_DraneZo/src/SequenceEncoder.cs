/*
 * Turns context.ReferenceTable into a token stream in a ChunkedWriter. Each token is a literal, a
 * cache index, or a backward copy given as distance and length. TryEvaluateHashChain parses
 * greedily with one step of lookahead, and TryEvaluateAlternate copies only from the previous
 * value or the row above. TryEvaluateSwap finds a cheapest parse by running ComputeShortestPath,
 * TraceBackPath and FollowPath in turn. ComputeCost prices a finished stream, and TryApplyCache
 * rewrites literals the cache already holds. Passes that search share context.Context and reset it
 * first.
 */
using System;
using System.Linq;

internal sealed class SequenceEncoder : Transformer
{
    /// <summary>
    /// At each position the longest chain match is taken if it is longer than 2, or exactly 2 at a
    /// distance of at most 512; otherwise one literal is written. The loop stops two values before
    /// the end, and the tail goes out as literals.
    /// </summary>
    protected override bool TryEvaluateHashChain(Transformer.SearchContext context, int cacheBits, bool lowEffort, ChunkedWriter writer)
    {
        bool clearCache = false;
        bool useCache = cacheBits > 0;
        int iterations = this.ComputeOverhead((int)context.Quality, lowEffort);
        int windowSize = this.ClampBudget((int)context.Quality, context.Width);
        // Counts down one per literal and is reset to 8 by each accepted match. Once it reaches 0,
        // every literal step also writes the next value as a literal without searching, until a
        // match resets it.
        int literalBudget = 32;
        ValueTable2 cache;
        if (useCache)
        {
            clearCache = true;
            cache = new ValueTable2(cacheBits);
        }
        else
        {
            cache = new ValueTable2(0);
        }
        writer.Reset();
        context.Context.Reset();
        int i = 0;
        while (i < context.Area - 2)
        {
            int distance = 0;
            int length = 0;
            int maxLength = this.ClampLimit(context.Area - i);
            context.Context.FindMatch(i, context.ReferenceTable, maxLength, windowSize, iterations, out distance, out length);
            if (length > 2 || (length == 2 && distance <= 512))
            {
                literalBudget = 8;
                context.Context.Insert(context.ReferenceTable, i);
                // Lazy check for matches shorter than a quarter of maxLength. If the match one
                // value later is at least 2 longer, the current value becomes a literal and the
                // later match is used; for example, length 3 here and 6 at i + 1 switches to i + 1
                // with length 6.
                if (length < maxLength >> 2 && !lowEffort)
                {
                    int nextDistance = 0;
                    int nextLength = 0;
                    context.Context.FindMatch(i + 1, context.ReferenceTable, maxLength - 1, windowSize, iterations, out nextDistance, out nextLength);
                    if (nextLength > length + 1)
                    {
                        writer.WriteInt(context.ReferenceTable[i], useCache, cache);
                        i++;
                        length = nextLength;
                        distance = nextDistance;
                    }
                }
                writer.Add(new TypedValue(distance, (short)length));
                if (useCache)
                {
                    for (int k = 0; k < length; k++)
                    {
                        cache.Add(context.ReferenceTable[i + k]);
                    }
                }
                // Copies at distance 1, 2 or exactly Width insert none of their inner positions.
                // Other copies insert from offset 2, every second offset while more than 8 remain
                // and then every offset, with end capped so HashAt stays in range. Example: length
                // 20 inserts 2, 4, 6, 8, 10, then 12 to 19.
                if (distance >= 3 && distance != context.Width)
                {
                    int end = ((length < context.Area - 1 - i) ? length : (context.Area - 1 - i));
                    int k;
                    for (k = 2; k < end - 8; k += 2)
                    {
                        context.Context.Insert(context.ReferenceTable, i + k);
                    }
                    while (k < end)
                    {
                        context.Context.Insert(context.ReferenceTable, i + k);
                        k++;
                    }
                }
                i += length;
            }
            else
            {
                writer.WriteInt(context.ReferenceTable[i], useCache, cache);
                context.Context.Insert(context.ReferenceTable, i);
                i++;
                literalBudget--;
                if (literalBudget <= 0)
                {
                    writer.WriteInt(context.ReferenceTable[i], useCache, cache);
                    context.Context.Insert(context.ReferenceTable, i);
                    i++;
                }
            }
        }
        while (i < context.Area)
        {
            writer.WriteInt(context.ReferenceTable[i], useCache, cache);
            i++;
        }
        if (clearCache)
        {
            cache.Clear();
        }
        return true;
    }

    /// <summary>
    /// Copies only from distance 1 or Width, whichever run is longer, with ties going to distance
    /// 1; runs under 4 become literals. Example: values 7,7,7,7,7,9 starting at i - 1 give a
    /// distance-1 run of 4 at i.
    /// </summary>
    protected override bool TryEvaluateAlternate(Transformer.SearchContext context, ChunkedWriter writer)
    {
        bool useCache = context.GetRemaining() > 0;
        ValueTable2 cache = new ValueTable2(context.GetRemaining());
        writer.Reset();
        writer.WriteInt(context.ReferenceTable[0], useCache, cache);
        int i = 1;
        while (i < context.Area)
        {
            int maxLength = this.ClampLimit(context.Area - i);
            int minLength = 4;
            int previousRun = this.MatchLength(context.ReferenceTable, i, context.ReferenceTable, i - 1, 0, maxLength);
            // The row-above run exists only once i >= Width.
            int aboveRun = ((i < context.Width) ? 0 : this.MatchLength(context.ReferenceTable, i, context.ReferenceTable, i - context.Width, 0, maxLength));
            if (previousRun >= aboveRun && previousRun >= minLength)
            {
                writer.Add(new TypedValue(1, (short)previousRun));
                i += previousRun;
            }
            else if (aboveRun >= minLength)
            {
                writer.Add(new TypedValue(context.Width, (short)aboveRun));
                if (useCache)
                {
                    for (int k = 0; k < aboveRun; k++)
                    {
                        cache.Add(context.ReferenceTable[i + k]);
                    }
                }
                i += aboveRun;
            }
            else
            {
                writer.WriteInt(context.ReferenceTable[i], useCache, cache);
                i++;
            }
        }
        if (useCache)
        {
            cache.Clear();
        }
        return true;
    }

    /// <summary>
    /// Replays the stream into a histogram to price it for a cache of cacheBits bits, then adds 4
    /// per cache bit. Without a cache, every token is recorded as it is.
    /// </summary>
    protected override double ComputeCost(Transformer.SearchContext context, int cacheBits, ChunkedWriter writer)
    {
        ColorHistogram histogram = new ColorHistogram(cacheBits);
        bool useCache = cacheBits > 0;
        ListCursor cursor = new ListCursor(writer);
        ValueTable2 cache;
        if (useCache)
        {
            cache = new ValueTable2(cacheBits);
        }
        else
        {
            cache = new ValueTable2(0);
        }
        if (!useCache)
        {
            while (cursor.TryMoveNext())
            {
                histogram.RecordPixel(cursor.GetCurrent());
                cursor.Advance();
            }
        }
        else
        {
            // position walks ReferenceTable alongside the tokens, one value per literal and length
            // values per copy, so the cache contents follow the stream.
            int position = 0;
            while (cursor.TryMoveNext())
            {
                TypedValue token = cursor.GetCurrent();
                if (token.IsLong())
                {
                    int pixel = context.ReferenceTable[position++];
                    long key = cache.ComputeHash(pixel);
                    // A hit is counted at index 280 + key of LumaCounts. A miss stores the value
                    // and counts each of its four bytes, from the lowest in SatCounts to the top
                    // byte in HueCounts.
                    if (cache.Get(key) == pixel)
                    {
                        histogram.get_LumaCounts()[280L + key]++;
                    }
                    else
                    {
                        cache.Set(key, pixel);
                        histogram.get_SatCounts()[pixel & 255]++;
                        histogram.get_LumaCounts()[pixel >> 8 & 255]++;
                        histogram.get_ValueCounts()[pixel >> 16 & 255]++;
                        histogram.get_HueCounts()[(int)((byte)(pixel >> 24))]++;
                    }
                }
                else
                {
                    // Counts the length code at 256 + code in LumaCounts and the distance code in
                    // ChromaCounts, then pushes each copied value into the cache; the do-while
                    // needs a length of at least 1.
                    int length = (int)token.GetFlags();
                    int code;
                    int extraBits;
                    BitPairTables.DecodeIndex(length, out code, out extraBits);
                    histogram.get_LumaCounts()[256 + code]++;
                    BitPairTables.DecodeIndex(token.ToInt(), out code, out extraBits);
                    histogram.get_ChromaCounts()[code]++;
                    do
                    {
                        cache.Add(context.ReferenceTable[position++]);
                        length--;
                    }
                    while (length != 0);
                }
                cursor.Advance();
            }
        }
        return (double)histogram.ComputeTotalCost() + 4.0 * (double)cacheBits;
    }

    /// <summary>
    /// Replaces each literal already in the cache with a token holding its cache hash, and adds
    /// other literals to the cache. Copies add their covered ReferenceTable values, and position
    /// advances one per literal or by the copy's length.
    /// </summary>
    protected override bool TryApplyCache(Transformer.SearchContext context, ChunkedWriter writer)
    {
        int position = 0;
        ValueTable2 cache = new ValueTable2(context.GetRemaining());
        ListCursor cursor = new ListCursor(writer);
        while (cursor.TryMoveNext())
        {
            TypedValue token = cursor.GetCurrent();
            if (token.IsLong())
            {
                int value = token.GetValue();
                if (cache.Contains(value))
                {
                    int index = (int)cache.ComputeHash(value);
                    cursor.SetCurrent(new TypedValue(index));
                }
                else
                {
                    cache.Add(value);
                }
                position++;
            }
            else
            {
                for (int k = 0; k < (int)token.GetFlags(); k++)
                {
                    cache.Add(context.ReferenceTable[position++]);
                }
            }
            cursor.Advance();
        }
        cache.Clear();
        return true;
    }

    /// <summary>
    /// ComputeShortestPath stores in steps, for each end position, the length of the cheapest token
    /// ending there. TraceBackPath turns these into a forward list of lengths at the tail of the
    /// same array, and FollowPath writes the tokens. Only the first and last stages can return
    /// false.
    /// </summary>
    protected override bool TryEvaluateSwap(Transformer.SearchContext context, ChunkedWriter writer)
    {
        int size = context.Width * context.Height;
        short[] steps = new short[size];
        if (!this.ComputeShortestPath(context, steps, writer))
        {
            return false;
        }
        int pathStart;
        int pathLength;
        this.TraceBackPath(steps, size, out pathStart, out pathLength);
        if (!this.FollowPath(context, steps, pathStart, pathLength, writer))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Dynamic program: pathCosts[j] is the cheapest known cost of covering values 0 to j (1E+38
    /// means unreached), and steps[j] is the token length that achieves it. Each position relaxes
    /// its match prefixes and its RelaxEdge edge from the cost up to the previous position.
    /// </summary>
    private bool ComputeShortestPath(Transformer.SearchContext context, short[] steps, ChunkedWriter writer)
    {
        bool useCache = context.GetRemaining() > 0;
        // The table has 280 entries, plus 1 << GetRemaining() when that is positive; for example,
        // 4 gives 296.
        SampleTable costs = new SampleTable(280 + ((context.GetRemaining() > 0) ? (1 << context.GetRemaining()) : 0));
        // A match at least this long with a distance code of 2 or less is taken outright.
        int longMatchLength = 32 + context.Quality;
        int shortCodeLimit = 2;
        int iterations = this.ComputeOverhead((int)context.Quality, false);
        int windowSize = this.ClampBudget((int)context.Quality, context.Width);
        costs.SetPosition(costs.GetTable().Length);
        ValueTable2 cache;
        if (useCache)
        {
            cache = new ValueTable2((int)context.GetRemaining());
        }
        else
        {
            cache = new ValueTable2(0);
        }
        if (!costs.Build(context.GetRemaining(), writer))
        {
            return false;
        }
        float[] pathCosts = new float[context.Area];
        for (int i = 0; i < pathCosts.Length; i++)
        {
            pathCosts[i] = 1E+38f;
        }
        steps[0] = 0;
        context.Context.Reset();
        costs.RelaxEdge(context.ReferenceTable, context.Context, cache, 0, false, useCache, 0.0, pathCosts, steps);
        int position;
        for (position = 1; position < context.Area - 1; position++)
        {
            // Cost of covering everything before position; tokens that start here add to it.
            double previousCost = (double)pathCosts[position - 1];
            int maxLength = this.ClampLimit(context.Area - position);
            int distance;
            int length;
            context.Context.FindMatch(position, context.ReferenceTable, maxLength, windowSize, iterations, out distance, out length);
            if (length >= 2)
            {
                int code = this.LookupCode((int)context.Width, distance);
                double matchCost = previousCost + costs.GetSmallCost(code);
                int k;
                // A copy of k + 1 values ends at position + k and costs the distance price plus
                // the length price for k. Example: position 10 with length 4 relaxes ends 11, 12
                // and 13 with steps 2, 3 and 4.
                for (k = 1; k < length; k++)
                {
                    double cost = matchCost + costs.GetCost(k);
                    if ((double)pathCosts[position + k] > cost)
                    {
                        pathCosts[position + k] = (float)cost;
                        steps[position + k] = (short)(k + 1);
                    }
                }
                // The long match's values go into the cache and its positions into the chains, up
                // to Area - 2. The loop resumes at position + length, so positions inside the
                // match get no edges.
                if (length >= longMatchLength && code <= shortCodeLimit)
                {
                    if (useCache)
                    {
                        for (k = 0; k < length; k++)
                        {
                            cache.Add(context.ReferenceTable[position + k]);
                        }
                    }
                    int end = ((length + position < context.Area - 1) ? (length + position) : (context.Area - 1));
                    for (k = position; k < end; k++)
                    {
                        context.Context.Insert(context.ReferenceTable, k);
                    }
                    position += length - 1;
                    continue;
                }
                // For a match longer than 2, a two-value copy at the newest exact distance is also
                // priced, since its distance code can be cheaper.
                if (length != 2)
                {
                    context.Context.FindDistanceForLength(position, context.ReferenceTable, 2, windowSize, out distance);
                    int shortCode = this.LookupCode((int)context.Width, distance);
                    double shortCost = previousCost + costs.GetSmallCost(shortCode) + costs.GetCost(1);
                    if ((double)pathCosts[position + 1] > shortCost)
                    {
                        pathCosts[position + 1] = (float)shortCost;
                        steps[position + 1] = 2;
                    }
                }
            }
            costs.RelaxEdge(context.ReferenceTable, context.Context, cache, position, false, useCache, previousCost, pathCosts, steps);
        }
        // The last position is relaxed with the final flag only if no long match jumped past it.
        if (position == context.Area - 1)
        {
            costs.RelaxEdge(context.ReferenceTable, context.Context, cache, position, true, useCache, (double)pathCosts[context.Area - 2], pathCosts, steps);
        }
        return true;
    }

    /// <summary>
    /// Replays the traced lengths on freshly reset chains. A length above 1 becomes a copy at the
    /// newest distance in the window that matches exactly that length. A length of 1 becomes a
    /// cache index when the cache holds the value, and a literal otherwise.
    /// </summary>
    private bool FollowPath(Transformer.SearchContext context, short[] steps, int pathStart, int pathLength, ChunkedWriter writer)
    {
        bool useCache = context.GetRemaining() > 0;
        int position = 0;
        int windowSize = this.ClampBudget((int)context.Quality, context.Width);
        ValueTable2 cache = null;
        if (useCache)
        {
            cache = new ValueTable2(context.GetRemaining());
        }
        writer.Reset();
        context.Context.Reset();
        for (int i = 0; i < pathLength; i++)
        {
            int distance = 0;
            int length = (int)steps[pathStart + i];
            if (length != 1)
            {
                context.Context.FindDistanceForLength(position, context.ReferenceTable, length, windowSize, out distance);
                writer.Add(new TypedValue(distance, (short)length));
                if (useCache)
                {
                    for (int k = 0; k < length; k++)
                    {
                        cache.Add(context.ReferenceTable[position + k]);
                    }
                }
                // Insertion stops before Area - 1, because HashAt reads the following value.
                int end = ((length < context.Area - 1 - position) ? length : (context.Area - 1 - position));
                for (int k = 0; k < end; k++)
                {
                    context.Context.Insert(context.ReferenceTable, position + k);
                }
                position += length;
            }
            else
            {
                TypedValue token;
                if (useCache && cache.Contains(context.ReferenceTable[position]))
                {
                    token = new TypedValue((int)cache.ComputeHash(context.ReferenceTable[position]));
                }
                else
                {
                    if (useCache)
                    {
                        cache.Add(context.ReferenceTable[position]);
                    }
                    token = new TypedValue((long)context.ReferenceTable[position]);
                }
                writer.Add(token);
                if (position + 1 < context.Area)
                {
                    context.Context.Insert(context.ReferenceTable, position);
                }
                position++;
            }
        }
        return true;
    }

    /// <summary>
    /// Same comparison as ContextModel.MatchLength; callers here pass probe 0, so the early test
    /// only checks the first value.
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

    /// <summary>
    /// Walks back from the last position by each recorded length and writes the lengths to the end
    /// of steps in forward order. The write index starts one past the read index, and with every
    /// length at least 1 the gap never shrinks, so no unread entry is overwritten. Example: size 5
    /// with steps[4] = 3 and steps[1] = steps[0] = 1 gives lengths 1, 1, 3 from pathStart 2,
    /// pathLength 3.
    /// </summary>
    private void TraceBackPath(short[] steps, int size, out int pathStart, out int pathLength)
    {
        int start = size;
        int current = size - 1;
        while (current >= 0)
        {
            short step = steps[current];
            start--;
            steps[start] = step;
            current -= (int)step;
        }
        pathStart = start;
        pathLength = size - start;
    }
}
