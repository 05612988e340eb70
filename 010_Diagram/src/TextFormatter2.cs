/// <summary>
/// Record built with base values 1 and 1; it formats its arguments through a table pattern and
/// serializes as a zeroed buffer whose first byte is 19.
/// </summary>
internal sealed class TextFormatter2 : RecordBase
{
	public TextFormatter2()
		: base(1, 1)
	{
	}

	public override string FormatText(params string[] args)
	{
		return string.Format(StringTable.GetString2(-231383920), args);
	}

	public override byte[] SerializeBytes()
	{
		byte[] bytes = new byte[GetLength()];
		bytes[0] = 19;
		return bytes;
	}
}
