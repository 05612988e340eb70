/*
 * Column interval with a start and span, used to test where a column falls.
 */
using System;

internal sealed class ColumnRange
{
	internal int Start;

	internal int Span;

	internal bool IsSealed;

	public ColumnRange()
	{
		Start = 0;
		Span = 0;
		IsSealed = false;
	}

	/// <summary>
	/// Both ends are inclusive: with Start 3 and Span 2, columns 3 to 5 return 0.
	/// </summary>
	public int CompareToRange(int column)
	{
		if (column < Start)
		{
			return -1;
		}
		if (column > Start + Span)
		{
			return 1;
		}
		return 0;
	}
}
