/*
 * Parses and resolves a non-inherited opacity value: raw input becomes a CssLength3 or a parsed
 * value, and the resolved number is clamped to the range 0 to 1.
 */
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class ClampingConverter : ValueParserBase
{
	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580378925);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Opacity;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.One;
	}

	public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
	{
		// The 16-bit code selects the input form: 13 reads an integer, 14 reads a float, and 66
		// defers to CssValue2.ParseValue. Any other code throws.
		switch (value.GetInt16())
		{
		case 13:
			return new CssLength3(value.GetInt32(), 1);
		case 14:
			return new CssLength3(value.GetSingle(), 1);
		case 66:
			return CssValue2.ParseValue(value);
		default:
			throw CharUtils.InvalidValue(value.GetInt16());
		}
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 parentValue, int index)
	{
		// The cast throws InvalidCastException if base resolution yields anything other than a
		// CssLength3.
		CssLength3 length = (CssLength3)(object)base.ResolveValue(element, engine, boundary, declaration, parentValue, index);
		float num = length.GetFloatValue(length.PrimitiveType);
		// For example, -0.2 yields Palette.Standard2, 1.5 yields Palette.One, and 0.4 returns the
		// resolved length itself. NaN fails both comparisons and passes through unchanged.
		if (num < 0f)
		{
			return ValueCatalog.Palette.Standard2;
		}
		if (num > 1f)
		{
			return ValueCatalog.Palette.One;
		}
		return length;
	}
}
