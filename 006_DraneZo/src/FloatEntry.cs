/*
 * Holds a float read from a text token, with -1 meaning unset. A set value is written to the image
 * data's vertical scale.
 */
using System;

class FloatEntry : ValueBase3
{
	private float floatValue = -1f;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKindName()
	{
		return StringTable5.Lookup(-844198310);
	}

	public float GetValue()
	{
		return floatValue;
	}

	public void SetValue(float newValue)
	{
		floatValue = newValue;
	}

	public override int Parse(string valueStr)
	{
		// The first two characters and the last character are dropped before parsing. An
		// 8-character string, for example, parses the 5 characters from index 2 to index 6. The
		// method returns 0 on success.
		floatValue = float.Parse(valueStr.Substring(2, valueStr.Length - 1 - 2), ValueBase3.ParseCulture);
		return 0;
	}

	public override void WriteTo(RenderContext2 context)
	{
		// Only values above -1 are written, so an entry that was never parsed or set leaves ScaleY
		// untouched.
		if (floatValue > -1f)
		{
			context.GetImageData().ScaleY = LayoutMath.TenthsToUnits(floatValue);
		}
	}

	public override string ToString()
	{
		string text = floatValue.ToString(ValueBase3.FormatCulture);
		// The invariant-format value is substituted into a looked-up template, and the
		// control-word prefix is placed in front.
		return ValueBase3.ControlWordPrefix + StringTable5.Lookup(-844198304).Replace(StringTable5.Lookup(-844751025), text);
	}
}
