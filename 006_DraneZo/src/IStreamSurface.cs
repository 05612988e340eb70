/// <summary>
/// Seekable stream object with settable offset and length, capacity and remaining counts, block
/// reads, region slicing, appending of named values and release.
/// </summary>
internal interface IStreamSurface : IStreamObject, DocumentContext
{
	long Offset();

	void SetOffset(long offset);

	long Length();

	void SetLength(long length);

	long Capacity();

	IStreamReader2 GetStreamInfo();

	bool CanSeek();

	INamedValueMap GetRegion();

	long Remaining();

	IChannelState ReadBlock(int offset, int count);

	INamedValueMap Slice();

	void Append(INamedValueMap values);

	void Release();
}
