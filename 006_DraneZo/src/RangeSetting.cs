/// <summary>
/// Holds a float Y position parsed from a setting string and applies it to the context transform
/// only when it lies within plus or minus 32767. The initial -32768 is outside that range, so an
/// unparsed setting changes nothing.
/// </summary>
internal sealed class RangeSetting : NumberFormatterBase
{
	private float value = -32768f;

	public RangeSetting()
	{
	}

	public override string GetKey()
	{
		return "yloc";
	}

	public float GetValue()
	{
		return value;
	}

	public void SetValue(float newValue)
	{
		value = newValue;
	}

	public override int Parse(string text)
	{
		// Drops the first two characters and the last one, so "ab12.5x" parses "12.5".
		value = float.Parse(text.Substring(2, text.Length - 1 - 2), NumberFormatterBase.ParseFormat);
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		if (value >= -32767f && value <= 32767f)
		{
			context.GetTransform().SetY(value);
		}
	}

	public override string ToString()
	{
		string text = FormatNumber(value, NumberFormatterBase.FourDigitFormat);
		return NumberFormatterBase.DefaultLabel + "yloc{0}".Replace("{0}", text);
	}
}
