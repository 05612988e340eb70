/// <summary>
/// Holds a CSS value as a fixed string: CSSText and GetStringValue both return the text given at
/// construction, and the CSSText setter only calls ThrowHelper.ThrowError15. Create passes sub-code
/// 21 to the base and CreateAlternate passes 23. Two values are equal when the other is also a
/// ColorParser whose CSSValueType and text both match.
/// </summary>
internal sealed class ColorParser : NotSupportedWriter
{
	private string text;

	internal ColorParser(string value)
		: this(value, 21)
	{
		text = value;
	}

	internal ColorParser(string value, ushort subCode)
		: base(subCode)
	{
		text = value;
	}

	public static ColorParser Create(string csspath)
	{
		return new ColorParser(csspath);
	}

	public static ColorParser CreateAlternate(string name)
	{
		return new ColorParser(name, 23);
	}

	public override string CSSText
	{
		get
		{
			return text;
		}
		set
		{
			ThrowHelper.ThrowError15();
		}
	}

	public override string GetStringValue()
	{
		return text;
	}

	protected override bool IsEqualTo(CssValue3 other)
	{
		ColorParser value = other as ColorParser;
		if (value is null)
		{
			return false;
		}
		if (ReferenceEquals(this, value))
		{
			return true;
		}
		return CSSValueType.Equals(value.CSSValueType) && text.Equals(value.text);
	}
}
