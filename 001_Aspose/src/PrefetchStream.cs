/// <summary>
/// Record writer whose two constructors both write a record header of 48 right after base
/// construction, so all later data follows that header.
/// </summary>
internal sealed class PrefetchStream : RecordWriter5
{
	public PrefetchStream(System.IO.Stream stream)
		: base(stream)
	{
		WriteRecordHeader(48);
	}

	public PrefetchStream(System.IO.Stream stream, int size, bool flag)
		: base(stream, size, flag)
	{
		WriteRecordHeader(48);
	}
}
