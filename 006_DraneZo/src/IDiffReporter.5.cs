/*
 * Receives a whole list of comparison DiffOperation values to report in a single call.
 */
using System.Collections.Generic;
using DraneZo.Comparison;
internal interface IDiffReporter
{
	void Report(List<DiffOperation> operations);
}
