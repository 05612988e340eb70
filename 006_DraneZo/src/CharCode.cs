/// <summary>
/// Holds an operator code, its keyword's length (zero for a null keyword) and a two-char string of
/// the code's bits 8–15, then 0–7.
/// </summary>
internal readonly struct CharCode
{
	private readonly string encoded;

	private readonly int length;

	private readonly uint code;

	internal CharCode(uint op, string opKeyword)
	{
		code = op;
		length = opKeyword?.Length ?? 0;
		encoded = new string(new char[2]
		{
			(char)((op >> 8) & 0xFFu),
			(char)(op & 0xFFu)
		});
	}

	internal string GetEncoded()
	{
		return encoded;
	}

	internal int GetLength()
	{
		return length;
	}

	internal uint GetCode()
	{
		return code;
	}
}
