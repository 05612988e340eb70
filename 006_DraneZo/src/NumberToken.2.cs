/// <summary>
/// Token holding an integer value. Parse drops the first two characters and the last one. Text
/// containing '.' is parsed as a float and cut to an int, so "2.7" becomes 2. Parse always returns
/// 0, and WriteTo passes the value to the renderer.
/// </summary>
internal sealed class NumberToken : TokenBase
{
	private int value;

	[System.Runtime.CompilerServices.SpecialName]
	public override string TokenName()
	{
		return StringTable.amnu(-292705455);
	}

	public int __n5fdad451373aa703f211ac75()
	{
		return value;
	}

	public void SetValue(int newValue)
	{
		value = newValue;
	}

	public override int Parse(string token)
	{
		string text = token.Substring(2, token.Length - 1 - 2);
		if (text.IndexOf('.') > -1)
		{
			value = (int)float.Parse(text, TokenBase.efcj);
		}
		else
		{
			value = int.Parse(text);
		}
		return 0;
	}

	public override void WriteTo(ITextRenderer renderer)
	{
		renderer.__nfc2e80a1503c629d6a719507().__na30b60ba54f5f40110202763(value);
	}

	public override string ToString()
	{
		return TokenBase.efcg + StringTable.amnu(-292705429).Replace(StringTable.amnu(-293220629), value.ToString());
	}
}
