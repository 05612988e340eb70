/*
 * List of SptElement that adds GetLast, which throws ArgumentOutOfRangeException when the list is
 * empty.
 */
using System.Collections.Generic;

internal sealed class SptList : List<SptElement>
{
	internal SptElement GetLast()
	{
		return base[base.Count - 1];
	}
}
