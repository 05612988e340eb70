/// <summary>
/// Indexed object set whose read-write indexer is named Value through IndexerName, with removal,
/// resizing, normalizing and text helpers.
/// </summary>
internal interface IIndexedSet : IEquatable2, IIndexedValues
{
	object Resolve<T>();

	string Normalize(string value);

	void Reset();

	void Resize(int start, int length);

	string GetText();

	string GetName();

	void RemoveAt(int index);

	[System.Runtime.CompilerServices.IndexerName("Value")]
	object this[int index]
	{
		get;

		set;
	}
}
