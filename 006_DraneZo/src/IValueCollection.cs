/*
 * Sequence of layout lengths with accessors for top, right, first and last, and a check for
 * emptiness.
 */
using System.Collections.Generic;

internal interface IValueCollection : IItemSequence<LayoutLength>, IEnumerable<LayoutLength>
{
	LayoutLength GetTop();

	LayoutLength GetRight();

	LayoutLength GetFirst();

	LayoutLength GetLast();

	bool IsEmpty();
}
