/*
 * Keeps an ordered list of steps, hands items to the last one and gathers every step's output in
 * list order.
 */
using System.Collections.Generic;

internal sealed class StepPipeline
{
    private List<StepItem> steps;

    internal void ApplyToLast(List<ResultItem> items)
    {
        // Needs at least one step: with an empty list the index is -1 and the indexer throws
        // ArgumentOutOfRangeException.
        steps[steps.Count - 1].btpf(items);
    }

    internal List<ResultItem> CollectAll()
    {
        // Builds a new list on each call, so with steps A then B, A's items come first, and with
        // no steps the result is empty.
        List<ResultItem> list = new List<ResultItem>();
        foreach (StepItem item in steps)
        {
            list.AddRange(item.btpg());
        }

        return list;
    }
}
