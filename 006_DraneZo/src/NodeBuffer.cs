/*
 * Holds a fixed array of color histograms whose first count entries are live. Fill bins source
 * pixels into grid-cell histograms; Optimize merges randomly sampled pairs, BuildIndex buckets
 * nodes by error for Relax, and Merge merges greedily through a priority grid. Each reduction
 * shrinks count while the array length stays fixed, and AssignNearest rebuilds the survivors from
 * another buffer's nodes.
 */
using System.Collections.Generic;

internal sealed class NodeBuffer
{
    private int count;

    private ColorHistogram[] nodes;

    public NodeBuffer(int size, int bins)
    {
        SetCount(size);
        SetNodes(new ColorHistogram[size]);
        for (int index = 0; index < GetNodes().Length; index++)
        {
            GetNodes()[index] = new ColorHistogram(bins);
        }
    }

    internal int GetCount()
    {
        return count;
    }

    private void SetCount(int value)
    {
        count = value;
    }

    internal ColorHistogram[] GetNodes()
    {
        return nodes;
    }

    internal void SetNodes(ColorHistogram[] value)
    {
        nodes = value;
    }

    /// <summary>
    /// Each source value covers a run of GetFlags pixels, and only the run's first pixel picks the
    /// node, at column x&gt;&gt;shift and row y&gt;&gt;shift of a grid stride cells wide; with
    /// shift 2, a run starting at x 5, y 9 lands in node 2*stride+1.
    /// </summary>
    public void Fill(int width, int shift, ChunkedWriter source)
    {
        int x = 0;
        int y = 0;
        ListCursor cursor;
        TypedValue value;
        int stride = BitPairTables.AlignUp(width, shift);
        cursor = new ListCursor(source);
        while (cursor.TryMoveNext())
        {
            value = cursor.GetCurrent();
            int index = (y >> shift) * stride + (x >> shift);
            GetNodes()[index].RecordPixel(value);
            x += value.GetFlags();
            // Long runs wrap over several rows: width 10, x 7 and a run of 25 give x 32, then 22,
            // 12, 2, with y up by three.
            while (x >= width)
            {
                x -= width;
                y++;
            }
            cursor.Advance();
        }
    }

    public ColorHistogram Optimize(ColorHistogram scratch, ColorHistogram spare, int level, int target)
    {
        int remaining;
        int seed = 0;
        int iteration, best, other, trial;
        long first;
        int idle = 0;
        remaining = GetCount();
        double bestGain;
        long second;
        ColorHistogram swap;
        int maxIterations, trials, step;
        double gain;
        // Level below 25 gives factor 2 and level 41 gives 2+16/8=4, so 100 nodes allow 400 rounds
        // of 50 sampled pairs. target is raised by one so rounds continue only while more than the
        // requested count remain.
        int factor = level < 25 ? 2 : 2 + (level - 25) / 8;
        maxIterations = remaining * factor;
        trials = remaining / 2;
        int maxIdle = maxIterations / 2;
        target++;
        for (iteration = 0; iteration < maxIterations && remaining >= target; iteration++)
        {
            bestGain = 0d;
            best = -1;
            other = 1;
            int limit = trials < remaining ? trials : remaining;
            seed += iteration;
            for (trial = 0; trial < limit; trial++)
            {
                first = NextRandom(seed++) % remaining;
                step = (trial & 7) + 1;
                // The first two trials of every eight pair a node with a near neighbor, the rest
                // use a random offset; with few nodes the pair can wrap onto itself, e.g.
                // remaining 3, first 0, offset 2 gives second 0.
                long offset = step < 3 ? step : NextRandom(seed++) % (remaining - 1);
                second = (first + offset + 1L) % remaining;
                if (first != second)
                {
                    // Lower gain is better and bestGain is the bound to beat; on an improvement
                    // scratch and spare swap, so spare holds the best pair's histogram and scratch
                    // is free for the next trial.
                    gain = scratch.TryMerge(GetNodes()[first], GetNodes()[second], bestGain);
                    if (gain < bestGain)
                    {
                        swap = spare;
                        spare = scratch;
                        scratch = swap;
                        bestGain = gain;
                        best = (int)first;
                        other = (int)second;
                    }
                }
            }
            // The best pair's result replaces node best and the displaced node becomes spare; node
            // other is dropped by moving the last live node into its slot and nulling the vacated
            // slot, or left past the count if already last.
            if (best >= 0)
            {
                swap = spare;
                spare = GetNodes()[best];
                GetNodes()[best] = swap;
                remaining--;
                if (other != remaining)
                {
                    ColorHistogram last = GetNodes()[remaining];
                    GetNodes()[remaining] = GetNodes()[other];
                    GetNodes()[other] = last;
                    GetNodes()[remaining] = null;
                }
                idle = 0;
            }
            if ((idle = idle + 1) >= maxIdle)
            {
                break;
            }
        }
        SetCount(remaining);
        // The returned spare is never one of the live nodes, so the caller can reuse it as
        // scratch.
        return spare;
    }

    /// <summary>
    /// Refreshes each live source node's stats, then copies it into the matching slot by reference,
    /// so CopyTo may replace that slot; count here is left unchanged.
    /// </summary>
    public void CopyFrom(NodeBuffer source)
    {
        int sourceCount = source.GetCount();
        ColorHistogram[] sourceNodes = source.GetNodes();
        for (int index = 0; index < sourceCount; index++)
        {
            ColorHistogram node = sourceNodes[index];
            node.RefreshStats();
            node.CopyTo(ref GetNodes()[index]);
        }
    }

    /// <summary>
    /// Rows are count+1 shorts: slot 0 counts entries and later slots hold node indices, and the
    /// row is picked by each node's error against the shared bounds. With count 4, a node with
    /// error 2 uses offset 10, setting table[10] to 1 and table[11] to its index; the table must
    /// start zeroed and be large enough.
    /// </summary>
    public void BuildIndex(short[] table, bool useBase)
    {
        int index;
        BoundsTracker bounds;
        ColorHistogram node;
        int offset;
        short slot;
        int rowSize = GetCount() + 1;
        bounds = new BoundsTracker();
        index = 0;
        for (; index < GetCount(); index++)
        {
            ColorHistogram current = GetNodes()[index];
            bounds.ExpandTo(current);
        }
        index = 0;
        for (; index < GetCount(); index++)
        {
            node = GetNodes()[index];
            offset = (short)(useBase ? node.ComputeBaseError(bounds) : node.ComputeWeightedError(bounds)) * rowSize;
            ref short counter = ref table[offset];
            slot = (short)(counter + 1);
            counter = slot;
            int position = slot;
            table[offset + position] = (short)index;
        }
    }

    /// <summary>
    /// Each row's first entry is the head; with mergeAll every other member is accumulated into it
    /// and zeroed, otherwise a positive-cost member is zeroed when merging with the head costs less
    /// than -cost*threshold. Compact then removes the zeroed nodes.
    /// </summary>
    public ColorHistogram Relax(ColorHistogram scratch, short[] table, int rowSize, int rows, double threshold, bool mergeAll)
    {
        {
            int member, head;
            int row = 0;
            for (; row < rows; row++)
            {
                int slot;
                int offset = row * rowSize;
                int skipped;
                double cost, limit;
                int length = table[offset];
                head = table[offset + 1];
                skipped = 0;
                for (slot = 2; slot <= length; slot++)
                {
                    member = table[offset + slot];
                    if (mergeAll)
                    {
                        GetNodes()[head].Accumulate(GetNodes()[head], GetNodes()[member]);
                        GetNodes()[member].set_Cost(0d);
                    }
                    else
                    {
                        cost = GetNodes()[member].get_Cost();
                        if (cost > 0d)
                        {
                            limit = -cost * threshold;
                            if (scratch.TryMerge(GetNodes()[head], GetNodes()[member], limit) < limit)
                            {
                                // A cheap merge is accepted if the merged signature is not -1 or
                                // head and member both have -1; after 32 members in the row are
                                // passed over, every later cheap one is accepted.
                                if (scratch.get_Signature() != -1 || GetNodes()[head].get_Signature() == -1 && GetNodes()[member].get_Signature() == -1 || skipped >= 32)
                                { 
                                    GetNodes()[member].set_Cost(0d);
                                }
                                else
                                {
                                    skipped++;
                                }
                            }
                        }
                    }
                }
                if (mergeAll)
                {
                    GetNodes()[head].RefreshStats();
                }
            }
        }
        Compact();
        return scratch;
    }

    /// <summary>
    /// Every pair with negative gain is queued; the top pair is merged into its first node, and new
    /// candidates between that node and each survivor are queued, until one node or no candidate
    /// remains.
    /// </summary>
    public void Merge(ColorHistogram scratch)
    {
        int remaining = GetCount();
        int[] map = new int[remaining];
        PriorityGrid grid = new PriorityGrid(remaining);
        int index = 0;
        for (; index < remaining; index++)
        {
            map[index] = index;
            for (int other = index + 1; other < remaining; other++)
            {
                grid.GetPositions()[index * grid.GetWidth() + other] = -1;
                grid.GetNodes()[grid.GetCount()] = new MergeCandidate(GetNodes(), index, other, scratch);
                if (grid.GetNodes()[grid.GetCount()].GetGain() < 0d)
                {
                    grid.Push();
                }
            }
        }
        while (remaining > 1 && grid.GetCount() > 0)
        {
            int first = grid.GetNodes()[0].GetFirstIndex();
            int second = grid.GetNodes()[0].GetSecondIndex();
            GetNodes()[first].Accumulate(GetNodes()[second], GetNodes()[first]);
            GetNodes()[first].set_Cost(grid.GetNodes()[0].GetMergedCost());
            index = 0;
            for (; index + 1 < remaining; index++)
            {
                // Closes the gap left by second: map 0,1,2,3 with second 1 leaves the first three
                // entries as 0,2,3.
                if (map[index] >= second)
                {
                    map[index] = map[index + 1];
                }
            }
            remaining--;
            grid.ClearCrossNeighbors(first, second);
            while (grid.GetCount() > 0 && grid.GetNodes()[0].GetFirstIndex() < 0)
            {
                grid.PopMin();
            }
            index = 0;
            for (; index < remaining; index++)
            {
                if (map[index] != first)
                {
                    grid.GetNodes()[grid.GetCount()] = new MergeCandidate(GetNodes(), first, map[index], scratch);
                    if (grid.GetNodes()[grid.GetCount()].GetGain() < 0d)
                    {
                        grid.Push();
                    }
                }
            }
        }
        index = 0;
        for (; index < remaining; index++)
        {
            if (index != map[index])
            {
                ColorHistogram node = GetNodes()[index];
                GetNodes()[index] = GetNodes()[map[index]];
                GetNodes()[map[index]] = node;
            }
        }
        SetCount(remaining);
    }

    /// <summary>
    /// Each source node goes to the live node with the lowest cost, passing the best cost so far as
    /// a bound and keeping the earlier node on ties; with at most one live node, all go to 0. The
    /// live nodes are then reset and rebuilt from their assigned source nodes.
    /// </summary>
    public void AssignNearest(NodeBuffer source, short[] assignment)
    {
        int index, candidate;
        ColorHistogram[] sourceNodes = source.GetNodes();
        int sourceCount = source.GetCount();
        if (GetCount() > 1)
        {
            index = 0;
            for (; index < sourceCount; index++)
            {
                double bestCost;
                int best = 0;
                bestCost = GetNodes()[0].ComputeCostAgainst(sourceNodes[index], double.MaxValue);
                for (candidate = 1; candidate < GetCount(); candidate++)
                {
                    double cost = GetNodes()[candidate].ComputeCostAgainst(sourceNodes[index], bestCost);
                    if (cost < bestCost)
                    {
                        bestCost = cost;
                        best = candidate;
                    }
                }
                assignment[index] = (short)best;
            }
        }
        else
        {
            index = 0;
            for (; index < sourceCount; index++)
            {
                assignment[index] = 0;
            }
        }
        index = 0;
        for (; index < GetCount(); index++)
        {
            GetNodes()[index].Reset();
        }
        index = 0;
        for (; index < sourceCount; index++)
        {
            int target = assignment[index];
            GetNodes()[target].Accumulate(sourceNodes[index], GetNodes()[target]);
        }
    }

    private void Compact()
    {
        int index = 0;
        int kept = 0;
        for (; index < GetCount(); index++)
        {
            if (GetNodes()[index] != null && GetNodes()[index].get_Cost() != 0d)
            {
                if (kept < index)
                {
                    GetNodes()[kept] = GetNodes()[index];
                    GetNodes()[index] = null;
                }
                kept++;
            }
        }
        SetCount(kept);
    }

    /// <summary>
    /// The result depends only on the argument: the product wraps in 32-bit arithmetic, zero
    /// becomes 1 and the mask reads it as unsigned, so seed 2 gives 33614; Optimize advances seed
    /// between calls.
    /// </summary>
    private long NextRandom(int seed)
    {
        seed *= 16807;
        if (seed == 0)
        {
            seed = 1;
        }
        return 4294967295L & seed;
    }

}
