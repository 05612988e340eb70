/*
 * Receives a batch of DiffOperation items as one List.
 */
using System.Collections.Generic;
using DraneZo.Comparison;

internal interface IDiffSink
{
	void AddOperations(List<DiffOperation> p0);
}
