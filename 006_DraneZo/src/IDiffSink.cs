/*
 * Receives one list of DiffOperation values per Report call.
 */
using DraneZo.Comparison;

using System.Collections.Generic;

internal interface IDiffSink
{
    void Report(List<DiffOperation> p0);
}
