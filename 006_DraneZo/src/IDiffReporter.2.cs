/*
 * Receives a whole list of DiffOperation values in one Report call.
 */
using DraneZo.Comparison;
using System.Collections.Generic;

interface IDiffReporter
{
    void Report(List<DiffOperation> operations);
}
