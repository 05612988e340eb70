/*
 * SortedList ordered by OrdinalComparer.auto by default, or by CaseInsensitiveStringComparer.abjx
 * when ordinal is false.
 */
using System.Collections;

internal sealed class SortedList2 : SortedList
{
	public SortedList2()
		: this(ordinal: true)
	{
	}

	public SortedList2(bool ordinal)
		: base(ordinal ? (IComparer)OrdinalComparer.auto : CaseInsensitiveStringComparer.abjx)
	{
	}
}
