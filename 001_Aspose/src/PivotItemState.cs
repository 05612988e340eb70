/*
 * Groups per-item pivot state. Items starts as an empty list, while Batches stays null until
 * assigned.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Pivot;

internal sealed class PivotItemState
{
	[FieldFlagAttribute]
	internal PivotItem Pivot;

	internal int Index;

	internal List<ChunkBatch> Batches;

	internal double Ratio;

	internal bool IsEnabled;

	internal ArrayList Items = new ArrayList();
}
