/*
 * Passes a list of diff operations through two mergers in turn. The whole pass repeats while the
 * second merger reports that it changed something.
 */
using System;
using System.Collections.Generic;

internal sealed class DiffOperationSorter : IDiffReporter
{
    private readonly DiffMerger merger;
    private readonly DiffMerger3 secondaryMerger = new DiffMerger3();

    public DiffOperationSorter(DraneZo.Comparison.EditOperationsOrder order)
    {
        merger = new DiffMerger(order);
    }

    /// <param name="curOperations">List of operations.</param>
    public void Report(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> curOperations)
    {
        merger.Report(curOperations);
        secondaryMerger.Report(curOperations);

        // Recursion repeats both passes until the second merger leaves the list unchanged, and
        // each repeat adds a stack frame.
        if (secondaryMerger.IsChanged())
        {
            Report(curOperations);
        }
    }
}
