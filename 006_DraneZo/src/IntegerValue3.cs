/*
 * A number formatter holding one integer. The integer can be parsed from text, written to a
 * graphics context only when it lies in 0 to 32767, and shown as a labelled string with the value
 * substituted in.
 */
using System.Text;

internal sealed class IntegerValue3 : NumberFormatterBase
{
	private int value;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581200834);
	}

	public int GetValue()
	{
		return value;
	}

	public void SetValue( int newValue )
	{
		value = newValue;
	}

	public override int __nffe9dc188f2578eaab895e81( string text )
	{
		// Drops the first two characters and the last one: for a 7-character text, Substring(2, 4)
		// parses characters 2 through 5.
		value = int.Parse(text.Substring(2, text.Length - 1 - 2));

		return value;
	}

	public override void Accept( IGraphicsContext3 context )
	{
		if (value < 0 || value > short.MaxValue)
		{
			return;
		}

		context.WriteBytes(GetBytes(), value, true);
	}

	public override string ToString()
	{
		return
			new StringBuilder(NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581200852).Replace(StringDecoder2.GetString(1580711850), value.ToString()))
				.ToString();
	}
}
