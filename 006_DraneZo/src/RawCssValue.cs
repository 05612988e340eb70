/// <summary>
/// Holds a raw text value whose CSSText wraps the text in fixed strings and cannot be set, while
/// GetStringValue gives the bare text.
/// </summary>
internal sealed class RawCssValue : NotSupportedWriter
{
	private string text;

	public override string CSSText
	{
		get
		{
			return StringDecoder2.GetString(1580681076) + text + StringDecoder2.GetString(1580704161);
		}
		set
		{
			ThrowHelper.ThrowError15();
		}
	}

	internal RawCssValue(string value)
		: base(22)
	{
		text = value;
	}

	public override string GetStringValue()
	{
		return text;
	}

	protected override bool IsEqualTo(CssValue3 other)
	{
		if (!(other is RawCssValue otherValue))
		{
			return false;
		}
		if (this == otherValue)
		{
			return true;
		}
		// Equal only to another RawCssValue with the same CSSValueType and ordinally equal text.
		return CSSValueType == otherValue.CSSValueType && text.Equals(otherValue.text);
	}
}
