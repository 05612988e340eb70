/*
 * Creates jyf-derived values from two sequences and a name. The sequences can be SequenceItem
 * arrays, uint arrays or uint-keyed dictionaries. It can also build empty and default instances.
 */
using System.Collections.Generic;

internal interface IFactory3<T> where T : jyf
{
	T Create(SequenceItem[] first, SequenceItem[] second, string name);

	T Create(uint[] first, uint[] second, string name);

	T Create(IDictionary<uint, SequenceItem> first, IDictionary<uint, SequenceItem> second, string name);

	T CreateEmpty();

	T CreateDefault();
}
