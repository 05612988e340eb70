/*
 * Orders strings by length first, then ordinally by their upper-cased forms, so "b" sorts before
 * "aa".
 */
using System;
using System.Collections;

internal sealed class LengthThenOrdinalComparer : IComparer
{
	#region IComparer Members

	int System.Collections.IComparer.Compare(object o1, object o2)
	{
		string first = o1 as string;
		string second = o2 as string;

		int result = first.Length.CompareTo(second.Length);
		if (result == 0)
		{
			return String.CompareOrdinal(first.ToUpper(), second.ToUpper());
		}

		return result;
	}

	#endregion
}
