/*
 * Describes a non-inherited style property with the same single-keyword registry and default, and
 * checks computed values so that a length below zero is rejected.
 */
using System.Runtime.CompilerServices;

internal sealed class GenericValueRule : ResolverBase4
{
	private static Registry2<CssValue3> keywords;

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580657738);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.GenericValue;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.DefaultKeyword;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		// An optionally parsed value takes priority; the base computation runs only when that
		// returns null.
		CssValue3 value = ParseOptionalValue(measurement, engine) ?? base.ComputeValue(measurement, engine);
		if (value is CssLength || value is CssLength3)
		{
			// The number is read in the value's own primitive unit, so -2 in any length unit
			// throws with the value's CSS text while 0 passes.
			if (((NotSupportedWriter)value).GetFloatValue(((NotSupportedWriter)value).PrimitiveType) < 0f)
			{
				throw CharUtils.DuplicateName(((NotSupportedWriter)value).CSSText);
			}
			return value;
		}
		return value;
	}

	static GenericValueRule()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.DefaultKeyword);
	}
}
