/*
 * Mutable njm subtype carrying an index, a count and an int array.
 */
using System;

internal sealed class ExtendedRecord: njm
{
	public int Index;
	public int Count;
	public int[] Values;
}
