/// <summary>
/// Byte buffer indexable by int or long offset, with both indexers compiled under the name Items.
/// It can be filled from a stream as a whole or over a given range.
/// </summary>
internal interface IStreamBuffer : IMetricSource
{
	[System.Runtime.CompilerServices.IndexerName("Items")]
	byte this[int offset]
	{
		get;
		set;
	}

	[System.Runtime.CompilerServices.IndexerName("Items")]
	byte this[long offset]
	{
		get;
		set;
	}

	void CopyFrom(System.IO.Stream stream);

	void CopyRange(System.IO.Stream stream, long offset, long length);

	/// <summary>
	/// Unlike the two void copy methods, this one returns an int.
	/// </summary>
	int ReadRange(System.IO.Stream src, long dstOffset, long srcLength);
}
