/// <summary>
/// Holds one font size that is parsed from an attribute string, applied to a graphics context and
/// written back as text.
/// </summary>
internal sealed class FontSizeItem : FlaggedTextBase
{
	private float size;

	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197660);
	}

	public float GetValue()
	{
		return size;
	}

	public void SetValue(float value)
	{
		size = value;
	}

	/// <summary>
	/// Lets ParseFlag read the same string first, then parses the text between the first two
	/// characters and the last one as a float with the bbsu format provider, e.g. length 7 gives
	/// Substring(2, 4). Always returns 0.
	/// </summary>
	public override int __nffe9dc188f2578eaab895e81(string attrString)
	{
		ParseFlag(attrString);
		size = float.Parse(attrString.Substring(2, attrString.Length - 1 - 2), NumberFormatterBase.bbsu);
		return 0;
	}

	/// <summary>
	/// Sizes outside 0.25 to 999.75 are dropped silently and the font state is left unchanged.
	/// </summary>
	public override void Accept(IGraphicsContext3 ctx)
	{
		if (size >= 0.25f && size <= 999.75f)
		{
			ctx.GetFontState().__n558b0e24f448f70aaf247a7d(size, GetEnabled());
		}
	}

	public override string ToString()
	{
		// Fills the placeholder in the decoded template with the size formatted by TwoDigitFormat,
		// then prefixes DefaultLabel.
		string arg = FormatNumber(size, NumberFormatterBase.TwoDigitFormat);
		string text = string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581197654).Replace(StringDecoder2.GetString(1580711850), arg));
		return __n0cecd2443fe30c25c69e0bfa(text);
	}
}
