/// <summary>
/// Abstract source reporting a stream, its length and validity; subclasses supply all three.
/// </summary>
internal abstract class StreamSource
{
	[ConditionalWrite(true)]
	public abstract System.IO.Stream OpenStream();
	public abstract int GetLength();
	public abstract bool IsValid();
	protected StreamSource()
	{
	}
}
