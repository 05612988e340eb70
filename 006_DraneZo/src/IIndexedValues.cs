using System.Runtime.CompilerServices;

/// <summary>
/// Represents long list of integer values.
/// </summary>
internal interface IIndexedValues : IBufferStream
{
	/// <summary>
	/// Gets or sets element at the specified index.
	/// </summary>
	[IndexerName("Item")]
	int this[int listIndex] {
		// The int indexer covers the common range; the long overload below reaches indices beyond
		// int.MaxValue.
		get;
		set;
	}

	/// <summary>
	/// Gets or sets element at the specified index.
	/// </summary>
	[IndexerName("Item")]
	int this[long listIndex] {
		// Same element access as the int indexer, but for long indices on lists larger than int
		// range.
		get;
		set;
	}
}
