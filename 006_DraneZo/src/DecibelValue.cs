/*
 * Holds a decibel level, parses it from delimited text, writes it scaled to a graphics context
 * when it is in range, and formats it through a template.
 */
using System;
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class DecibelValue : NumberFormatterBase
{
	private float decibels;

	[SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581200497);
	}

	public float GetDecibels()
	{
		return decibels;
	}

	public void SetDecibels(float value)
	{
		decibels = value;
	}

	public override int ParseValue(string text)
	{
		// Skips two leading characters and one trailing one, so "xx12.5y" parses as 12.5; the text
		// needs at least three characters.
		decibels = float.Parse(text.Substring(2, text.Length - 1 - 2), NumberFormatterBase.InvariantFormat);
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		if (decibels >= 0f && decibels <= 32767f)
		{
			context.GetWriter().WriteNumber(PageGeometry.DivideByTen(decibels));
		}
	}

	public override string ToString()
	{
		string text = decibels.ToString(NumberFormatterBase.TwoDigitFormat);
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581200388).Replace(StringDecoder2.GetString(1580711850), text);
	}
}
