internal sealed partial class ParseContext
{
	private ParseContext.Mode mode;
	internal CompressionStream2 header;
	internal int offset;
	internal uint flags;
	internal uint size;
	internal int kind;
	internal int count;
	internal DeflateDecoder owner;
	/// <summary>
	/// Starts as true, so the parameterless constructor leaves it enabled; only the constructor
	/// that takes a bool can set it to false.
	/// </summary>
	private bool enabled = true;

	public ParseContext()
	{
	}

	public ParseContext(bool enabled)
	{
		this.enabled = enabled;
	}

	private static readonly byte[] FlushMarker = new byte[] { 0, 0, 255, 255 };
}
