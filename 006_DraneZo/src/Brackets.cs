/*
 * Returns the partner of a bracket character and splits a sequence into runs, each a tuple of its
 * first element, start index and exclusive end index; a private helper replaces an index range of
 * a sequence with a block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class Brackets
{
    /// <summary>
    /// Handles [], {}, &lt;&gt; and () in both directions, so '&gt;' gives '&lt;'; every other
    /// value comes back unchanged.
    /// </summary>
    public static int GetMatchingBracket(int value)
    {
        switch (value)
        {
            case (int)'[': return (int)']';
            case (int)']': return (int)'[';

            case (int)'{': return (int)'}';
            case (int)'}': return (int)'{';

            case (int)'<': return (int)'>';
            case (int)'>': return (int)'<';

            case (int)'(': return (int)')';
            case (int)')': return (int)'(';
            default: return value;
        }
    }

    public static IEnumerable<Tuple<T, int, int>> GroupRuns<T>(IEnumerable<T> source, Func<T, T, bool> equalFunc)
    {
        // Without a predicate, a run ends at the first element that is unequal to the run's first
        // element.
        if (equalFunc == null)
        {
            equalFunc = (x, y) => !x.Equals(y);
        }

        if (!source.Any())
        {
            return new Tuple<T, int, int>[0];
        }

        var lineed = new List<Tuple<T, int, int>>();
        var sourceArray = source.ToArray();

        int i = 0;
        while (i < sourceArray.Length)
        {
            var Value = sourceArray[i];
            // GetNextIndex returns the run's length, so for [a,a,b] the tuples are (a,0,2) then
            // (b,2,3).
            var end = GetNextIndex(equalFunc, sourceArray, Value, i);

            lineed.Add(Tuple.Create(Value, i, i + end));

            i += end;
        }

        return lineed;
    }

    private static int GetNextIndex<T>(Func<T, T, bool> equalFunc, T[] sourceArray, T Value, int startIndex)
    {
        for (int i = startIndex; i < sourceArray.Length; i++)
        {
            if (equalFunc(sourceArray[i], Value))
            {
                return i - startIndex;
            }
        }

        return sourceArray.Length - startIndex;
    }

    private static IEnumerable<T> Cut<T>(IEnumerable<T> source, int chunkBeginIndex, int chunkEndIndex, IEnumerable<T> block)
    {
        return source.Take(chunkBeginIndex).ToList().Concat(block).Concat(source.Skip(chunkEndIndex).ToList());
    }
}
