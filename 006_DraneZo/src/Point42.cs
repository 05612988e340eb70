/*
 * Holds four floats with sentinel defaults and converts them to and from a short text form.
 * Parsing skips the first two characters and reads three or four separated numbers, while ToString
 * writes the key prefix, the three values, the fourth only when it is above -1, and a closing
 * semicolon. Accept passes the first three values to the graphics state's DrawArc, with false as
 * the last argument.
 */
using System.Text;

internal sealed class Point42 : NumberFormatterBase
{
	private float x = -32768f;

	private float y = -32768f;

	private float z = -361f;

	private float w = 5f;

	public Point42()
	{
	}

	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196296);
	}

	public float GetX()
	{
		return x;
	}

	public void SetX(float value)
	{
		x = value;
	}

	public float GetY()
	{
		return y;
	}

	public void SetY(float value)
	{
		y = value;
	}

	public float GetZ()
	{
		return z;
	}

	public void SetZ(float value)
	{
		z = value;
	}

	public float GetW()
	{
		return w;
	}

	public void SetW(float value)
	{
		w = value;
	}

	public override int __nffe9dc188f2578eaab895e81(string text)
	{
		// Text of two characters or fewer leaves every field unchanged; the method returns 0
		// either way.
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			x = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
			y = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
			z = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
			// The fourth number is optional, and when it is absent w keeps its previous value,
			// which is 5 on a new object.
			if (tokenizer.HasNext())
			{
				w = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
			}
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		IGraphicsState4 state = context.__na319ac8a7cbbde6d27a2be11();
		state.DrawArc(x, y, z, false);
	}

	public override string ToString()
	{
		StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1581196296));
		builder.Append(FormatNumber(x, null));
		builder.Append(',');
		builder.Append(FormatNumber(y, null));
		builder.Append(',');
		builder.Append(FormatNumber(z, null));
		// The default w of 5 is written; setting w to -1 or lower drops it from the output.
		if (w > -1f)
		{
			builder.Append(',');
			builder.Append(FormatNumber(w, null));
		}
		builder.Append(';');
		return builder.ToString();
	}
}
