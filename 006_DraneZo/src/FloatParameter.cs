/*
 * Holds a float parameter that is parsed from a wrapped text form, written to a render context
 * only when it lies within ±32767, and shown through a text template.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class FloatParameter : ValueBase3
{
	/// <summary>
	/// The default of -32768 lies just outside WriteTo's range, so a value that was never set
	/// writes nothing.
	/// </summary>
	private float number = -32768f;

	[SpecialName]
	public override string Kind()
	{
		return StringTable5.Lookup(-844199956);
	}

	public float GetValue()
	{
		return number;
	}

	public void SetValue(float newValue)
	{
		number = newValue;
	}

	public override int Parse(string text)
	{
		// Drops the first two characters and the last one, so "ab1.5)" yields "1.5"; text shorter
		// than four characters throws.
		number = float.Parse(text.Substring(2, text.Length - 1 - 2), bmmv);
		return 0;
	}

	public override void WriteTo(RenderContext2 context)
	{
		if (number >= -32767f && number <= 32767f)
		{
			context.__n99dfdd8e2c56169f37111975().__n991ab601e9a212a6f22060b7(number);
		}
	}

	public override string ToString()
	{
		string text = __n7504658cfab83d4f65d4ef0a(number, bmmu);
		return bmms + StringTable5.Lookup(-844199950).Replace(StringTable5.Lookup(-844751025), text);
	}
}
