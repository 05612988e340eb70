/// <summary>
/// Contract that performs a write given a StreamHandle.
/// </summary>
internal interface IStreamWriter
{
	void Write(StreamHandle handle);
}
