/*
 * Holds two static layout passes. ProcessStack gathers a fixed page's text runs, drops empty ones
 * and lays out the rest. RunLayout reorders an action result's match branches by level. It zeroes
 * the levels of unleveled leaves and flattens one tier of children. It then reverses each stretch
 * of branches at or above a level, working from the highest level down to the lowest odd one.
 * Finally it finishes every branch and writes the normalized nodes back.
 */
using System;
using System.Collections.Generic;

internal sealed class LayoutBuilder
{
    /// <summary>
    /// Cached delegate for ToNode, created on the first ApplyNodes call and reused afterwards.
    /// </summary>
    private static Converter<MatchBranch, GraphNodeBase> nodeConverter;

    public static void ProcessStack(FixedPageNode a)
    {
        // Enumerating a Stack yields the most recently pushed run first, so layout proceeds in
        // reverse push order.
        List<TextRunBuilder> runs = FilterRuns(a.CollectRuns(new Stack<TextRunBuilder>()));
        LayoutRuns(runs);
    }

    public static void RunLayout(ActionResult2 a)
    {
        List<MatchBranch> branches = CollectBranches(a.GetNodes(), new List<MatchBranch>());
        for (int index = 0; index < branches.Count; index++)
        {
            MatchBranch branch = branches[index];
            if (branch.IsLeaf())
            {
                // A leaf at level -1 has its levels array reset to zeros in place and stored back.
                // A null array is left alone.
                if (branch.GetLevel() == -1)
                {
                    int[] levels = branch.GetLevels();
                    if (levels != null)
                    {
                        for (int levelIndex = 0; levelIndex < levels.Length; levelIndex++)
                        {
                            levels[levelIndex] = 0;
                        }

                        branch.SetLevels(levels);
                    }
                }
            }
        }

        branches = FlattenBranches(branches);
        int[] range = GetLevelRange(branches, null);
        int lowest = range[0];
        int highest = range[1];
        // With no branches the range stays {int.MaxValue, int.MinValue}, so nothing is reversed. A
        // highest level of 0 also skips reordering.
        if (highest > 0)
        {
            // Example: levels A0 B1 C1 D2 E0 give lowest 0, so lowestOdd is 1. Pass 2 reverses the
            // run D alone, and pass 1 reverses B C D, yielding A D C B E. A branch gets Reverse
            // called once per level it reaches.
            int lowestOdd = (lowest % 2 == 0) ? lowest + 1 : lowest;
            for (int level = highest; level >= lowestOdd; level--)
            {
                branches = ReverseLevel(branches, level);
            }
        }

        FinishBranches(branches, true);
        ApplyNodes(a, PrepareBranches(branches));
    }

    private static void LayoutRuns(List<TextRunBuilder> a)
    {
        foreach (TextRunBuilder run in a)
        {
            run.Layout();
        }
    }

    private static List<MatchBranch> CollectBranches(List<GraphNodeBase> a, List<MatchBranch> b)
    {
        foreach (GraphNodeBase node in a)
        {
            b = node.CollectBranches(b);
        }

        return b;
    }

    /// <summary>
    /// Flattens only one tier: a non-leaf is replaced by its direct children, which are not checked
    /// further.
    /// </summary>
    private static List<MatchBranch> FlattenBranches(List<MatchBranch> a)
    {
        List<MatchBranch> result = new List<MatchBranch>();
        foreach (MatchBranch branch in a)
        {
            if (branch.IsLeaf())
            {
                result.Add(branch);
            }
            else
            {
                result.AddRange(branch.GetChildren());
            }
        }

        if (!result.Equals(a))
        {
            a = result;
        }

        return a;
    }

    /// <summary>
    /// Element 0 holds the minimum and element 1 the maximum, and each branch widens the pair
    /// through UpdateLevelRange. Passing a non-null array continues an existing range.
    /// </summary>
    private static int[] GetLevelRange(List<MatchBranch> a, int[] b)
    {
        if (b == null)
        {
            b = new int[] { int.MaxValue, int.MinValue };
        }

        foreach (MatchBranch branch in a)
        {
            branch.UpdateLevelRange(b);
        }

        return b;
    }

    private static List<MatchBranch> ReverseLevel(List<MatchBranch> a, int b)
    {
        int end, index;
        List<MatchBranch> result = new List<MatchBranch>();
        int count = a.Count;
        // Branches below the level are copied as they are. A maximal run at or above the level is
        // found and emitted reversed.
        for (index = 0; index < count; index++)
        {
            MatchBranch branch = a[index];
            if (branch.GetLevel() < b)
            {
                result.Add(branch);
            }
            else
            {
                int start = index;
                for (end = index; end < count; end++)
                {
                    MatchBranch current = a[end];
                    if (current.GetLevel() < b)
                    {
                        break;
                    }
                }

                if (start < end)
                {
                    result.AddRange(ReverseRange(a, start, end));
                }

                // Moves index to the run's last item, so the loop increment resumes at the first
                // item below the level.
                index = end - 1;
            }
        }

        if (!result.Equals(a))
        {
            a = result;
        }

        return a;
    }

    /// <summary>
    /// Returns items b through c-1 in reverse order, calling Reverse on each branch as it is taken.
    /// An empty range yields an empty list.
    /// </summary>
    private static List<MatchBranch> ReverseRange(List<MatchBranch> a, int b, int c)
    {
        int length = c - b;
        List<MatchBranch> result = new List<MatchBranch>(length);
        if (length > 0)
        {
            for (int offset = 0; offset < length; offset++)
            {
                int position = length - offset - 1;
                MatchBranch branch = a[b + position];
                branch.Reverse();
                result.Add(branch);
            }
        }

        return result;
    }

    private static void FinishBranches(List<MatchBranch> a, bool b)
    {
        foreach (MatchBranch branch in a)
        {
            branch.Finish(b);
        }
    }

    private static List<MatchBranch> PrepareBranches(List<MatchBranch> a)
    {
        return a;
    }

    private static void ApplyNodes(ActionResult2 a, List<MatchBranch> b)
    {
        if (nodeConverter == null)
        {
            nodeConverter = new Converter<MatchBranch, GraphNodeBase>(ToNode);
        }

        // Maps each branch to its node, in list order, before normalization replaces the action
        // result's nodes.
        List<GraphNodeBase> nodes = b.ConvertAll<GraphNodeBase>(nodeConverter);
        a.SetNodes(ProcessNodes(nodes));
    }

    private static List<GraphNodeBase> ProcessNodes(List<GraphNodeBase> a)
    {
        return new NodeListNormalizer(a).Normalize();
    }

    private static List<TextRunBuilder> FilterRuns(Stack<TextRunBuilder> a)
    {
        List<TextRunBuilder> runs = new List<TextRunBuilder>();
        foreach (TextRunBuilder run in a)
        {
            if (run.IsEmpty())
            {
                continue;
            }

            runs.Add(run);
        }

        return runs;
    }

    private static GraphNodeBase ToNode(MatchBranch a)
    {
        return a.GetNode();
    }
}
