/*
 * Mutable field holder; Position starts at -1 and all other fields start at their defaults.
 */
using System.Collections;

internal sealed class RecordBuffer2
{
	internal int RowCount;

	internal ArrayList Items;

	internal int Length;

	internal byte[] Data;

	internal int Capacity;

	internal int Position = -1;
}
