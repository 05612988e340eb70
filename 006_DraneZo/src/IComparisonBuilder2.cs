/*
 * Builder contract that yields comparer results of type T from glyph arrays, uint arrays or glyph
 * maps, each labelled by name, plus create and finish steps.
 */
using System.Collections.Generic;

internal interface IComparisonBuilder2<T> where T : IComparerBase
{
	T Compare(Glyph[] first, Glyph[] second, string name);

	T Compare(uint[] first, uint[] second, string name);

	T Compare(IDictionary<uint, Glyph> first, IDictionary<uint, Glyph> second, string name);

	T Create();

	T Finish();
}
