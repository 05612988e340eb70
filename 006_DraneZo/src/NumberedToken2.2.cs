/*
 * Token holding one int that is parsed from text and written back through the render context or
 * ToString. It never reports itself empty.
 */
using System;

internal sealed class NumberedToken2 : ValueBase3
{
	private int value;

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsEmpty()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable5.Lookup(-844198550);
	}

	public int GetValue()
	{
		return value;
	}

	public void SetValue(int newValue)
	{
		value = newValue;
	}

	public override int ParseValue(string text)
	{
		// Drops the first two characters and the last one, so xx123y becomes 123. Non-numeric text
		// makes int.Parse throw, and the method returns 0 whenever parsing succeeds.
		string number = text.Substring(2, text.Length - 1 - 2);
		value = int.Parse(number);
		return 0;
	}

	public override void WriteTo(RenderContext2 context)
	{
		context.__nc572961448aee05b0a629998(ValueFactory2.fxav(value, context.__n763787d48b1bf5959d9e9d35()).__n86124e99d64a7fb228e8cf15(context.__n9531c9536985e3676d8cee53().__n9dcaa4a75fad8c332a92beca()));
	}

	public override string ToString()
	{
		// Puts value into a looked-up template by replacing a looked-up placeholder, with
		// ValueBase3.bmms in front.
		return ValueBase3.bmms + StringTable5.Lookup(-844198544).Replace(StringTable5.Lookup(-844751025), value.ToString());
	}
}
