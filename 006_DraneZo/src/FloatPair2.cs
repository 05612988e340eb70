/*
 * Holds a pair of floats that are read from text, written back to text and passed to a graphics
 * context. The parse override skips the first two characters, splits the rest with a tokenizer and
 * reads two floats using the shared format provider. ToString writes the same prefix GetKey
 * returns, then both numbers separated by a comma and ended by a semicolon. Accept passes the pair
 * on only when both values are above their starting value.
 */
using System.Text;

internal sealed class FloatPair2 : NumberFormatterBase
{
	/// <summary>
	/// The starting value is also the threshold in Accept, so a field that is never set, or is set
	/// to this value or lower, blocks the call.
	/// </summary>
	private float firstValue = -1073741824f;

	private float secondValue = -1073741824f;

	public FloatPair2()
	{
	}

	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196414);
	}

	public float GetFirstValue()
	{
		return firstValue;
	}

	public void SetFirstValue(float value)
	{
		firstValue = value;
	}

	public float GetSecondValue()
	{
		return secondValue;
	}

	public void SetSecondValue(float value)
	{
		secondValue = value;
	}

	public override int __nffe9dc188f2578eaab895e81(string v)
	{
		// Input of two characters or fewer leaves both fields unchanged, and the method returns 0
		// either way; float.Parse throws if a token is not a number in the provider's format.
		if (v.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(v.Substring(2), StringDecoder2.GetString(1581196675));
			firstValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
			secondValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 shape)
	{
		if (firstValue > -1073741824f)
		{
			if (secondValue > -1073741824f)
			{
				// Both values are passed together with two false flags.
				shape.__na319ac8a7cbbde6d27a2be11().__nbd04a4499a0ddf063211a18e(firstValue, secondValue, false, false);
			}
		}
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1581196414));
		stringBuilder.Append(FormatNumber(firstValue, null));
		stringBuilder.Append(',');
		stringBuilder.Append(FormatNumber(secondValue, null));
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
