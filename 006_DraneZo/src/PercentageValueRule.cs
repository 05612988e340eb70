/*
 * Describes a non-inherited property whose initial value is the default percentage. Its computed
 * value must be a primitive of type 1 between 0 and 100.
 */
using System.Runtime.CompilerServices;

internal sealed class PercentageValueRule : ValueParserBase
{
	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580656976);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.PercentageValue;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.DefaultPercentage;
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		CssValue3 result = base.ComputeValue(measurement, engine);
		NotSupportedWriter value = result as NotSupportedWriter;
		if (value != null)
		{
			if (value.PrimitiveType != 1)
			{
				throw CharUtils.DuplicateName(value.CSSText);
			}
			float number = value.GetFloatValue(1);
			// Bounds are inclusive: 0 and 100 pass, while -1 or 100.5 throw with the value's CSS
			// text.
			if (number < 0f || number > 100f)
			{
				throw CharUtils.DuplicateName(value.CSSText);
			}
			return value;
		}
		// Results that are not a NotSupportedWriter are returned without any check.
		return result;
	}
}
