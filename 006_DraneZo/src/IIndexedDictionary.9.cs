using System.Collections.Generic;

/// <summary>
/// Dictionary whose entries also have positions: the int indexer reads or replaces a key–value
/// pair, and InsertAt and RemoveAt edit by position.
/// </summary>
internal interface IIndexedDictionary<T0, T1> : IDictionary<T0, T1>, ICollection<KeyValuePair<T0, T1>>, IEnumerable<KeyValuePair<T0, T1>>, System.Collections.IEnumerable
{
	KeyValuePair<T0, T1> this[int index]
	{
		get;
		set;
	}

	void InsertAt(int A_0, T0 A_1, T1 A_2);

	void RemoveAt(int A_0);
}
