/// <summary>
/// Value parser for an inherited property of kind ColorSpace whose initial value is the palette
/// default.
/// </summary>
internal sealed class ColorSpaceHandler : ValueParserBase
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580658612);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ColorSpace;
	}

	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.DefaultValue;
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		CssValue3 value = base.ComputeValue(measurement, engine);
		// The palette's empty value passes through unchecked, and any other value must be a
		// primitive of type 1 or an exception is thrown.
		if (value == ValueCatalog.Palette.EmptyValue)
		{
			return value;
		}
		CssPrimitiveValue primitive = (CssPrimitiveValue)value;
		if (primitive.PrimitiveType != 1)
		{
			throw PropertyHandlerBase.CreateFromToken(primitive.ToString());
		}
		return value;
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		// A null value is left to the base resolution.
		if (value == null)
		{
			return base.ResolveValue(element, engine, boundary, declaration, value, index);
		}
		NotSupportedWriter number = (NotSupportedWriter)value;
		float percent = number.GetFloatValue(1);
		// The number is read with unit code 1 and kept only within 0 to 100 inclusive, so 150 or
		// -5 falls back to the palette default.
		if (percent < 0f || percent > 100f)
		{
			return ValueCatalog.Palette.DefaultValue;
		}
		return number;
	}
}
