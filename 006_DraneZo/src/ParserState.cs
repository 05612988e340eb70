/// <summary>
/// Holds mutable parsing state: a byte array, an offset into it, a CompressionKind, a length and a
/// state index that starts at 4. Every field has a plain getter and setter with no checks.
/// </summary>
internal sealed class ParserState
{
	private byte[] data;

	private int offset;

	private CompressionKind context;

	private int length;

	private int stateIndex;

	/// <summary>
	/// cnt becomes the offset and type becomes the length.
	/// </summary>
	public ParserState(byte[] data, int cnt, CompressionKind info, int type)
	{
		stateIndex = 4;
		this.data = data;
		offset = cnt;
		context = info;
		length = type;
	}

	public byte[] GetData()
	{
		return data;
	}

	public void SetData(byte[] value)
	{
		data = value;
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int value)
	{
		offset = value;
	}

	public CompressionKind GetContext()
	{
		return context;
	}

	public void SetContext(CompressionKind value)
	{
		context = value;
	}

	public int GetLength()
	{
		return length;
	}

	public void SetLength(int value)
	{
		length = value;
	}

	public int GetStateIndex()
	{
		return stateIndex;
	}

	public void SetStateIndex(int value)
	{
		stateIndex = value;
	}
}
