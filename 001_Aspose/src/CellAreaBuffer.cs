/*
 * Plain holder pairing a CellArea array with an integer Count; callers set and read both fields
 * directly.
 */
using Aspose.Cells;

internal sealed class CellAreaBuffer
{
	internal int Count;

	internal CellArea[] Areas;
}
