/*
 * Parses a 2D point from text, applies it to a graphics state, and writes it back as text.
 */
using System;
using System.Text;

sealed class Vector2Data : NumberFormatterBase
{
	/// <summary>
	/// Both coordinates keep this initial value until set or parsed.
	/// </summary>
	private float x = -1.0737418E+09f;

	private float y = -1.0737418E+09f;

	public Vector2Data()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196716);
	}

	public float X()
	{
		return x;
	}

	public void X(float value)
	{
		x = value;
	}

	public float Y()
	{
		return y;
	}

	public void Y(float value)
	{
		y = value;
	}

	public override int ParseValue(string text)
	{
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			x = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)InvariantFormat);
			y = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)InvariantFormat);
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		if (IsEnabled)
		{
			IGraphicsState4 graphics = context.GetGraphics();
			graphics.SetPoint(x, y);
		}
		else
		{
			context.GetGraphics().SetPoint(0f, 0f);
		}
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1581196716));
		// Disabled values print only the key and ';'.
		if (IsEnabled)
		{
			stringBuilder.Append(FormatNumber(x, null));
			stringBuilder.Append(',');
			stringBuilder.Append(FormatNumber(y, null));
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
