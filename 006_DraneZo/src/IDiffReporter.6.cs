/*
 * Receives a list of DiffOperation values from a comparison and reports them.
 */
using System;
internal interface IDiffReporter
{
    void Report(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}
