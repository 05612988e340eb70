/// <summary>
/// Abstract string list that also implements ICountedBytes, with an indexed get and set, Add,
/// Insert, RemoveAt and a byte array from GetBytes.
/// </summary>
internal abstract class StringTable : ICountedBytes {
	/// <summary>
	/// SpecialName marks GetCount in metadata as special, as compilers do for property accessors.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetCount();
	public abstract byte[] GetBytes();
	public abstract string GetString(int index);
	public abstract void Add(string value);
	public abstract void Insert(string value, int index);
	public abstract void RemoveAt(int index);
	[System.Runtime.CompilerServices.IndexerName("Item")]
	public abstract string this[int index] {
		get;
		set;
	}

}
