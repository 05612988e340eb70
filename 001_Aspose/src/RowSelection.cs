/*
 * A plain holder for a list of batches, a page reference, a pivot field and three indexes, each
 * index starting at -1.
 */
using System.Collections.Generic;
using Aspose.Cells.Pivot;

internal sealed class RowSelection
{
	internal void CopyFrom(RowSelection other)
	{
	}

	internal List<ChunkBatch> batches;

	[FieldFlag]
	internal PageRef Format;

	[FieldFlag]
	internal PivotField PivotField;

	internal int FirstIndex = -1;

	internal int SecondIndex = -1;

	internal int ThirdIndex = -1;
}
