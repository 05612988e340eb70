/*
 * A fixed number of levels, each a weighted list, held in an array and reachable by index or
 * enumeration; FindNeighbors scans levels from the top down and scores, through a projector, each
 * one with between two and k entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class Dendrogram <T0> : IEnumerable<WeightedList<T0>> {
    readonly WeightedList<T0>[] levels;
    public Dendrogram(int size) {
        this.levels = new WeightedList<T0>[size];
    }

    public int Count() {
        return this.levels.Length;
    }

    [System.Runtime.CompilerServices.IndexerName("Level")]
    public WeightedList<T0> this[int indexer] {
        get {
            return levels[indexer];
        }
        set {
            levels[indexer] = value;
        }
    }

    public Rope<T0> Last() {
        return this.levels[this.levels.Length - 1][0];
    }

    public IEnumerator<WeightedList<T0>> GetEnumerator() {
        return ((IEnumerable<WeightedList<T0>>)levels).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    public IList<ScoredValue<T0>> FindNeighbors(IProjector<T0> projector) {
        // Default k is the truncated square root of half the level count: 8 levels give 2, 3
        // levels give 1, taking the k == 1 path, and 1 level gives 0, which returns an empty list.
        return FindNeighbors(projector, (uint)Math.Sqrt(Count() / 2.0));
    }

    public IList<ScoredValue<T0>> FindNeighbors(IProjector<T0> projector, uint k) {
        var result = new List<ScoredValue<T0>>();
        if (k == 1) {
            // With k of 1 only level 0 is returned, unscored, as NaN.
            result.Add(new ScoredValue<T0>(this[0], double.NaN));
            return result;
        }
        for (int n = this.Count() - 1; n >= 0; n--) {
            var level = this[n];
            if (level.Count() >= 2) {
                if (level.Count() <= k) {
                    double d = projector.Measure(level);
                    result.Add(new ScoredValue<T0>(level, d));
                }
            }
        }
        return result;
    }
}
