/// <summary>
/// Abstract supplier of a Stream together with a buffer size and whether seeking is supported.
/// </summary>
internal abstract class StreamSource
{
	[ElementTagAttribute(true)]
	public abstract System.IO.Stream GetStream();

	public abstract int GetBufferSize();

	public abstract bool CanSeek();
}
