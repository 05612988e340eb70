/*
 * Orders strings by their raw UTF-16 code units through string.CompareOrdinal, sharing one
 * stateless comparer through Instance.
 */
using System.Collections.Generic;

internal sealed class OrdinalStringComparer : IComparer<string>
{
	public static readonly IComparer<string> Instance = new OrdinalStringComparer();

	public int Compare(string obj, string obj1)
	{
        string s = obj;
        string s1 = obj1;

		return string.CompareOrdinal(s, s1);
	}
}
