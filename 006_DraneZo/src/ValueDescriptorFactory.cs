/// <summary>
/// Describes a non-inherited duration property whose initial value comes from ValueCatalog.
/// ComputeValue keeps the measurement's number and maps its unit code into a CssLength3: 31 becomes
/// 14, 32 becomes 15, and 23 becomes 2. Any other code throws the exception built by
/// CharUtils.InvalidValue.
/// </summary>
internal sealed class ValueDescriptorFactory : PropertyHandlerBase
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580658585);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Duration;
	}

	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Standard2;
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		switch (measurement.GetInt16())
		{
		case 31:
			return new CssLength3(measurement.GetSingle(), 14);
		case 32:
			return new CssLength3(measurement.GetSingle(), 15);
		case 23:
			return new CssLength3(measurement.GetSingle(), 2);
		default:
			throw CharUtils.InvalidValue(measurement.GetInt16());
		}
	}
}
