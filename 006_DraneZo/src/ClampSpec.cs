/// <summary>
/// Holds a position and an optional index parsed from text, writes them back as text and passes
/// them to a graphics context. The default position of -32769 is below the -32768 threshold that
/// Accept tests, and the default index of -1 is left out of the text.
/// </summary>
internal sealed class ClampSpec : NumberFormatterBase
{
	private float position = -32769f;

	private int index = -1;

	public ClampSpec()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197120);
	}

	public float GetPosition()
	{
		return position;
	}

	public void SetPosition(float value)
	{
		position = value;
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public override int __nffe9dc188f2578eaab895e81(string text)
	{
		// Text of two characters or fewer changes nothing. Otherwise the text after its first two
		// characters is split by the tokenizer: the first token is parsed as a float, an optional
		// second token as an int, and IsEnabled is set. The method returns 0 in every case.
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			position = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
			if (tokenizer.HasNext())
			{
				index = int.Parse(tokenizer.NextToken());
			}
			IsEnabled = true;
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		// The final flag is true only when the position is below -32768, as it is with the default
		// value.
		if (position >= -32768f)
		{
			context.__na319ac8a7cbbde6d27a2be11().__n280a817dcca179c94cc10c17(position, index, false);
			return;
		}
		context.__na319ac8a7cbbde6d27a2be11().__n280a817dcca179c94cc10c17(position, index, true);
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1581197120));
		if (IsEnabled)
		{
			stringBuilder.Append(FormatNumber(position, null));
			if (index > -1)
			{
				stringBuilder.Append(',');
				stringBuilder.Append(index);
			}
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
