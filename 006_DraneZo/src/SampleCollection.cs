/// <summary>
/// Holds a fixed number of cluster levels that callers fill by index, and enumerates them in index
/// order. FindNearest walks the levels from the last index down. It scores each level whose size is
/// at least 2 and at most a limit, and returns those levels as neighbors. A limit of one
/// short-circuits to level 0 with a NaN score.
/// </summary>
internal sealed class SampleCollection<T0> : System.Collections.Generic.IEnumerable<ClusterLevel<T0>>, System.Collections.IEnumerable
{
    private readonly ClusterLevel<T0>[] levels;
    public SampleCollection(int size)
    {
        levels = new ClusterLevel<T0>[size];
    }
    public int GetCount()
    {
        return levels.Length;
    }
    public ClusterLevel<T0> this[int index]
    {
        get
        {
            return levels[index];
        }
        set
        {
            levels[index] = value;
        }
    }
    public Cluster<T0> GetLast()
    {
        // Takes the first cluster of the highest-index level. A zero-size collection makes the
        // index -1 and throws.
        return levels[levels.Length - 1][0];
    }
    public System.Collections.Generic.IEnumerator<ClusterLevel<T0>> GetEnumerator()
    {
        return ((System.Collections.Generic.IEnumerable<ClusterLevel<T0>>)levels).GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    public System.Collections.Generic.IList<Neighbor<T0>> FindNearest(IGenericTransform<T0> transform)
    {
        // The default limit is the square root of half the level count, truncated. For example, 8
        // levels give sqrt(4) = 2, and 10 levels give sqrt(5) ≈ 2.24, which becomes 2.
        return FindNearest(transform, (uint)System.Math.Sqrt(GetCount() / 2d));
    }
    public System.Collections.Generic.IList<Neighbor<T0>> FindNearest(IGenericTransform<T0> transform, uint maxSize)
    {
        System.Collections.Generic.List<Neighbor<T0>> result = new System.Collections.Generic.List<Neighbor<T0>>();
        // A limit of one skips scoring and the size checks entirely, but level 0 must exist.
        if (maxSize == 1u)
        {
            result.Add(new Neighbor<T0>(this[0], double.NaN));
            return result;
        }
        // Results come out highest index first, because the loop counts down.
        for (int index = GetCount() - 1; index >= 0; index--)
        {
            ClusterLevel<T0> level = this[index];
            // Levels of size 0 or 1 are never returned by this loop, whatever the limit.
            if (level.GetSize() >= 2)
            {
                if (level.GetSize() <= (long)(ulong)maxSize)
                {
                    double score = transform.ComputeScore(level);
                    result.Add(new Neighbor<T0>(level, score));
                }
            }
        }
        return result;
    }
}
