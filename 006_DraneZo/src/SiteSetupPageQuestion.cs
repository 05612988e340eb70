/*
 * Stores and restores an ElementState through the serializer base, and defines an HSL colour whose
 * stored components are hue, a saturation and a brightness value. CanSerialize accepts only
 * ElementState nodes, and CreateInstance supplies a new one for reading into. Five scalar values
 * are written as attributes and four richer ones as child elements, and ReadValues restores all
 * nine under the same keys. The array constructor converts incoming lightness and saturation into
 * the stored form, and ToColorTuple converts back before handing the values to RgbColor.
 */
using System;
using System.Drawing;

internal sealed class ElementSerializer : SerializerBase
{
	protected override string ResolveTypeName()
	{
		return StringTable2.GetString(937023080);
	}

	public override bool CanSerialize(DocumentNode4 factory)
	{
		DocumentNode4 candidate = factory;
		return candidate is ElementState;
	}

	protected override void WriteValues(ElementBase value, ValueWriter2 modified)
	{
		ElementState state = default(ElementState);
		state = value as ElementState;
		// Each attribute key must match the one ReadValues looks up, so the string ids are shared
		// pairwise between writing and reading.
		modified.GetWriter().WriteAttribute(StringTable2.GetString(937023096), state.GetFirstFlag());
		modified.GetWriter().WriteAttribute(StringTable2.GetString(937022991), state.GetCount());
		modified.GetWriter().WriteAttribute(StringTable2.GetString(937023007), state.GetColor());
		modified.GetWriter().WriteAttribute(StringTable2.GetString(937023023), state.GetSecondFlag());
		modified.GetWriter().WriteAttribute(StringTable2.GetString(936965874), state.GetFactor());
	}

	protected override void WriteExtendedValues(ElementBase value, ValueWriter2 modified)
	{
		ElementState state = default(ElementState);
		state = value as ElementState;
		// Size, both texts and border style are written as elements, yet ReadValues restores them
		// together with the attributes.
		modified.GetWriter().WriteElement(StringTable2.GetString(936656726), state.GetSize());
		modified.GetWriter().WriteElement(StringTable2.GetString(936656693), state.GetFirstText());
		modified.GetWriter().WriteElement(StringTable2.GetString(937023037), state.GetSecondText());
		modified.GetWriter().WriteElement(StringTable2.GetString(937022695), state.GetBorderStyle());
	}

	protected override void ReadValues(ElementBase value, ValueReader2 source)
	{
		ElementState state = default(ElementState);
		state = value as ElementState;
		// Every value is optional: when a TryRead call returns false, that property of state keeps
		// its current value.
		if (source.TryReadBool(StringTable2.GetString(937023096), out bool firstFlag))
		{
			state.SetFirstFlag(firstFlag);
		}
		if (source.TryReadInt(StringTable2.GetString(937022991), out int count))
		{
			state.SetCount(count);
		}
		if (source.TryReadColor(StringTable2.GetString(937023007), out ArgbColor color))
		{
			state.SetColor(color);
		}
		if (source.TryReadBool(StringTable2.GetString(937023023), out bool secondFlag))
		{
			state.SetSecondFlag(secondFlag);
		}
		if (source.TryReadFloat(StringTable2.GetString(936965874), out float factor))
		{
			state.SetFactor(factor);
		}
		if (source.TryReadSize(StringTable2.GetString(936656726), out SizeF size))
		{
			state.SetSize(size);
		}
		if (source.TryReadString(StringTable2.GetString(936656693), out string firstText))
		{
			state.SetFirstText(firstText);
		}
		if (source.TryReadString(StringTable2.GetString(937023037), out string secondText))
		{
			state.SetSecondText(secondText);
		}
		if (source.TryReadBorderStyle(StringTable2.GetString(937022695), out BorderStyle2 borderStyle))
		{
			state.SetBorderStyle(borderStyle);
		}
	}

	protected override ElementBase CreateInstance()
	{
		return new ElementState();
	}
}

internal sealed class HslColor : ColorBase
{
	/// <summary>
	/// Stores the three values unchanged, unlike the array constructor, which converts them.
	/// </summary>
	public HslColor(float r, float g, float b, float a)
		: base(a)
	{
		SetComponents(new float[3] { r, g, b });
	}

	public HslColor(float[] componentValues, float additionaValue)
		: base(additionaValue)
	{
		float[] source = new RgbColor(componentValues, additionaValue).GetComponents();
		float hue = source[0];
		float saturation = source[1];
		float lightness = source[2];
		// Turns lightness and saturation into brightness; for example, lightness 0.5 and
		// saturation 1 give 1*0.5+0.5 = 1.
		float brightness = saturation * System.Math.Min(lightness, 1f - lightness) + lightness;
		float[] components = new float[3];
		components[0] = hue;
		// Zero brightness gets saturation 0 to avoid dividing by zero; in the example the
		// saturation becomes 2-2*0.5/1 = 1.
		components[1] = (brightness == 0f) ? 0f : (2f - 2f * lightness / brightness);
		components[2] = brightness;
		SetComponents(components);
	}

	public override ColorTuple ToColorTuple()
	{
		float item = GetComponents()[0];
		float item2 = GetComponents()[1];
		float item3 = GetComponents()[2];
		// Reverses the constructor: saturation 1 and brightness 1 give lightness 1*(1-0.5) = 0.5.
		float num = item3 * (1f - item2 / 2f);
		// At lightness 0 or 1, min(num, 1-num) is zero, so saturation is forced to 0; otherwise
		// the example gives (1-0.5)/0.5 = 1.
		float num2 = ((num == 0f) ? 0f : ((num != 1f) ? ((item3 - num) / System.Math.Min(num, 1f - num)) : 0f));
		return new RgbColor(item, num2, num, GetAlpha()).ToColorTuple();
	}

	protected override string GetTypeName()
	{
		return StringTable2.GetString(936498153);
	}

	protected override bool IsKnownFlag(int index)
	{
		// Treats every component index except 0 as known.
		return index != 0;
	}

	protected override ColorModel GetColorModel()
	{
		return ColorModel.Hsl;
	}
}
