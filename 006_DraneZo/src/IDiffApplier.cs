/*
 * Contract that applies a list of DiffOperation entries from the comparison namespace.
 */
using DraneZo.Comparison;
using System.Collections.Generic;

internal interface IDiffApplier
{
	void ApplyDiff(List<DiffOperation> operations);
}
