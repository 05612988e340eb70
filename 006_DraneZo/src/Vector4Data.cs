/*
 * Parses four floats and an optional fifth from text, passes them to DrawRectangle, and writes
 * them back as text.
 */
using System;
using System.Text;

sealed class Vector4Data : NumberFormatterBase
{
	/// <summary>
	/// x, y, z and w start at this value until set or parsed.
	/// </summary>
	private float x = -1.0737418E+09f;

	private float y = -1.0737418E+09f;

	private float z = -1.0737418E+09f;

	private float w = -1.0737418E+09f;

	/// <summary>
	/// extra defaults to 0 and is only changed when a fifth token exists or the setter runs.
	/// </summary>
	private float extra;

	public Vector4Data()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1580384822);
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

	public float Z()
	{
		return z;
	}

	public void Z(float value)
	{
		z = value;
	}

	public float W()
	{
		return w;
	}

	public void W(float value)
	{
		w = value;
	}

	public float Extra()
	{
		return extra;
	}

	public void Extra(float value)
	{
		extra = value;
	}

	public override int ParseValue(string text)
	{
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			x = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)InvariantFormat);
			y = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)InvariantFormat);
			z = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)InvariantFormat);
			w = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)InvariantFormat);
			if (tokenizer.HasNext())
			{
				extra = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)InvariantFormat);
			}
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		context.GetGraphics().DrawRectangle(x, y, z, w, extra, false);
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1580384822));
		stringBuilder.Append(FormatNumber(x, null));
		stringBuilder.Append(',');
		stringBuilder.Append(FormatNumber(y, null));
		stringBuilder.Append(',');
		stringBuilder.Append(FormatNumber(z, null));
		stringBuilder.Append(',');
		stringBuilder.Append(FormatNumber(w, null));
		// extra is written only above -1: the default 0 appears, but -1 or lower is omitted.
		if (extra > -1f)
		{
			stringBuilder.Append(',');
			stringBuilder.Append(FormatNumber(extra, null));
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
