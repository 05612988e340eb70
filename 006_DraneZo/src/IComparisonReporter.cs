/*
 * Receives a list of DiffOperation items to report.
 */
using System.Collections.Generic;

internal interface IComparisonReporter
{
	void Report(List<DraneZo.Comparison.DiffOperation> operations);
}
