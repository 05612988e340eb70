/*
 * Rebuilds the display order of a container's child nodes, and separately runs a pass over text
 * span builders. RebuildAndWrite wraps each child as ValueRun items, normalizes and splits them,
 * and finds the lowest and highest level across the runs. It then reverses contiguous stretches of
 * runs, from the highest level down to the lowest odd level, and flushes each run. Finally it maps
 * runs back to their source CounterNode objects, flattens them and replaces the container's
 * children. ExecuteStack lets a Declaration2 fill a stack, drops empty builders and calls Process
 * on the rest in stack enumeration order. All state is per call except the lazily cached converter
 * delegate in ConverterCache.
 */
using System;
using System.Collections.Generic;

internal sealed class ListExporter
{
    public static void ExecuteStack(Declaration2 declaration)
    {
        ProcessNodes(CollectNonEmpty(declaration.ajxh(new Stack<TextSpanBuilder>())));
    }

    public static void RebuildAndWrite(Container3 container)
    {
        // Each child appends zero or more runs to the shared list through CollectItems, so runs
        // keep the child order.
        List<ValueRun> vblocks = CollectRuns(container.GetChildren(), new List<ValueRun>());
        for (int i = 0; (i < vblocks.Count); i++)
        {
            ValueRun vblock = vblocks[i];
            if (vblock.IsSingleValue())
            {
                // A single-value run whose minimum is -1 has its value array zeroed in place and
                // its range recomputed, so it enters the level pass at level 0 rather than -1; a
                // null array leaves the run untouched.
                if ((vblock.GetMin() == -1))
                {
                    int[] values = vblock.GetValues();
                    if ((values != null))
                    {
                        for (int j = 0; j < values.Length; j++)
                        {
                            values[j] = 0;
                        }

                        vblock.ComputeRange(values);
                    }
                }
            }
        }

        // Splitting before the range scan means ComputeLevelRange and ReverseFromLevel see only
        // single-value runs.
        vblocks = SplitRuns(vblocks);
        int[] minmaxInt = ComputeLevelRange(vblocks, null);
        int minInt = minmaxInt[0];
        int maxInt = minmaxInt[1];
        // An empty run list leaves the range at int.MaxValue and int.MinValue, so maxInt is
        // negative and no reversal happens; the same holds when every level is 0 or below.
        if (maxInt > 0)
        {
            int currentLevel = maxInt;
            // The lowest pass is the smallest odd level at or above minInt: min 0 gives 1, and min
            // 3 stays 3. With min 0 and max 2, runs at level 2 or above are reversed first, then
            // runs at level 1 or above, so a level-2 stretch inside a level-1 stretch ends up back
            // in its original inner order.
            for (int level = (((minInt & 1) == 0) ? (minInt + 1) : minInt); currentLevel >= level; currentLevel--)
                vblocks = ReverseFromLevel(vblocks, currentLevel);
        }

        // Flush is told left-to-right for every run, after all reordering is done.
        FlushRuns(vblocks, true);
        WriteBack(container, FinishRuns(vblocks));
    }

    private static void ProcessNodes(List<TextSpanBuilder> nodes)
    {
        // Process runs on each node only after CollectNonEmpty has built the whole list.
        for (ICursor2<TextSpanBuilder> cursor = new ListCursor3<TextSpanBuilder>(nodes); cursor.MoveNext(); cursor.Next().Process())
        {
        }
    }

    private static List<ValueRun> CollectRuns(List<CounterNode> source, List<ValueRun> runs)
    {
        for (ICursor2<CounterNode> cursor = new ListCursor3<CounterNode>(source); cursor.MoveNext(); runs = cursor.Next().CollectItems(runs))
        {
        }

        return runs;
    }

    /// <summary>
    /// Returns a new list in which each multi-value run is replaced, at its position, by the pieces
    /// from SplitByValue.
    /// </summary>
    private static List<ValueRun> SplitRuns(List<ValueRun> runs)
    {
        List<ValueRun> vTmpList = new List<ValueRun>();
        for (ICursor2<ValueRun> cursor = new ListCursor3<ValueRun>(runs); cursor.MoveNext();)
        {
            ValueRun vItem = cursor.Next();
            if (vItem.IsSingleValue())
            {
                vTmpList.Add(vItem);
            }
            else
            {
                vTmpList.AddRange(vItem.SplitByValue());
            }
        }

        if (!vTmpList.Equals(runs))
        {
            runs = vTmpList;
        }

        return runs;
    }

    /// <summary>
    /// The range is {min, max}; each run widens it through ExtendRange, and a caller can pass an
    /// existing range to extend it further.
    /// </summary>
    private static int[] ComputeLevelRange(List<ValueRun> runs, int[] range)
    {
        if ((range == null))
        {
            range = new int[] { int.MaxValue, int.MinValue };
        }

        for (ICursor2<ValueRun> cursor = new ListCursor3<ValueRun>(runs); cursor.MoveNext(); cursor.Next().ExtendRange(range))
        {
        }

        return range;
    }

    /// <summary>
    /// Runs with a minimum below level are copied as they are; each maximal stretch of consecutive
    /// runs at or above level is copied in reverse. Example with level 1 and minima [0, 1, 2, 0]:
    /// indices 1 to 2 form one stretch, giving [0, 2, 1, 0].
    /// </summary>
    private static List<ValueRun> ReverseFromLevel(List<ValueRun> runs, int level)
    {
        List<ValueRun> vTmpList = new List<ValueRun>();
        int vStartIndex;
        {
            {
                int vEndIndex;
                int index = 0;
                int count = runs.Count;
                while ((index < count))
                {
                    ValueRun item = runs[index];
                    if (item.GetMin() < level)
                    {
                        vTmpList.Add(item);
                    }
                    else
                    {
                        vStartIndex = index;
                        vEndIndex = vStartIndex;
                        for (; vEndIndex < count; vEndIndex++)
                        {
                            if (runs[vEndIndex].GetMin() < level)
                            {
                                break;
                            }
                        }

                        if (vStartIndex < vEndIndex)
                        {
                            vTmpList.AddRange(ReverseRange(runs, vStartIndex, vEndIndex));
                        }

                        // Jumps to the last index of the stretch, so the increment below resumes
                        // at the first run after it, which is either below level or past the end.
                        index = (vEndIndex - 1);
                    }

                    index += 1;
                }
            }
        }
        if (!vTmpList.Equals(runs))
        {
            runs = vTmpList;
        }

        return runs;
    }

    /// <summary>
    /// Copies runs from startIndex up to the exclusive endIndex back to front, counting each moved
    /// run with IncrementHits; an empty range returns an empty list.
    /// </summary>
    private static List<ValueRun> ReverseRange(List<ValueRun> runs, int startIndex, int endIndex)
    {
        int size = (endIndex - startIndex);
        List<ValueRun> rvList = new List<ValueRun>(size);
        if ((size > 0))
        {
            for (int i = 0; (i < size); i++)
            {
                ValueRun vItem;
                int rvIndex = ((size - i) - 1);
                vItem = runs[startIndex + rvIndex];
                vItem.IncrementHits();
                rvList.Add(vItem);
            }
        }

        return rvList;
    }

    private static void FlushRuns(List<ValueRun> runs, bool leftToRight)
    {
        for (ICursor2<ValueRun> cursor = new ListCursor3<ValueRun>(runs); cursor.MoveNext(); cursor.Next().Flush(leftToRight))
        {
        }
    }

    private static List<ValueRun> FinishRuns(List<ValueRun> runs)
    {
        return runs;
    }

    private static void WriteBack(Container3 container, List<ValueRun> runs)
    {
        List<ValueRun> blocksList = runs;
        // The delegate is built once and stored in a static field, so later calls reuse it.
        Converter<ValueRun, CounterNode> converter = ConverterCache.CachedConverter;
        if ((converter == null))
        {
            converter = new Converter<ValueRun, CounterNode>(ConverterCache.Instance.ConvertItem);
            ConverterCache.CachedConverter = converter;
        }

        List<CounterNode> vlist = blocksList.ConvertAll<CounterNode>(converter);
        List<CounterNode> flattened = FlattenNodes(vlist);
        container.SetChildren(flattened);
    }

    private static List<CounterNode> FlattenNodes(List<CounterNode> nodes)
    {
        return new GraphFlattener(nodes).Flatten();
    }

    /// <summary>
    /// Stack enumeration yields items from the most recently pushed to the oldest, so the returned
    /// list keeps that order, minus items whose IsEmpty is true.
    /// </summary>
    private static List<TextSpanBuilder> CollectNonEmpty(Stack<TextSpanBuilder> stack)
    {
        TextSpanBuilder auxNode = default(TextSpanBuilder);
        List<TextSpanBuilder> vaList = new List<TextSpanBuilder>();
        foreach (TextSpanBuilder node in stack)
        {
            if (node.IsEmpty())
            {
                continue;
            }

            auxNode = node;
            vaList.Add(auxNode);
        }

        return vaList;
    }

    [Serializable()]
    private sealed class ConverterCache
    {
        public static readonly ListExporter.ConverterCache Instance = new ListExporter.ConverterCache();

        public static Converter<ValueRun, CounterNode> CachedConverter;

        /// <summary>
        /// Unwraps a run to the CounterNode it was built from.
        /// </summary>
        internal CounterNode ConvertItem(ValueRun block)
        {
            return block.GetSource();
        }
    }
}
