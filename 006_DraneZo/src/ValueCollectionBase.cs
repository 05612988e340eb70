/// <summary>
/// Abstract string collection with add, insert and remove by index, an indexer named Text, and a
/// byte form through GetBytes.
/// </summary>
internal abstract class ValueCollectionBase : IByteSource
{
	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetCount();

	public abstract byte[] GetBytes();

	public abstract string GetItemText(int index);

	public abstract void Add(string value);

	/// <summary>
	/// Insert takes the value first and the index second.
	/// </summary>
	public abstract void Insert(string value, int index);

	public abstract void RemoveAt(int index);

	[System.Runtime.CompilerServices.IndexerName("Text")]
	public abstract string this[int index]
	{
		get;

		set;
	}
}
