/*
 * Receives the list of diff operations produced by a comparison and reports them.
 */
using System.Collections.Generic;

internal interface IDiffReporter
    {
        void Report(List<DraneZo.Comparison.DiffOperation> operations);
    }
