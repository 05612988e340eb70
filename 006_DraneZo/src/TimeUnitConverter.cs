/// <summary>
/// Accepts only the kinds Option21 and fhie. Values at or below zero become 0, a value from fhie to
/// another kind is multiplied by 1000, and one to anything other than Option21 is divided by 1000.
/// Example: 2 fhie converted to Option21 gives 2000.
/// </summary>
internal sealed class TimeUnitConverter : Evaluator2
{
	public override bool Evaluate(TagKind kind)
	{
		return kind == TagKind.Option21 || kind == TagKind.fhie;
	}

	public override double Combine(double value, TagKind sourceUnit, TagKind targetUnit)
	{
		if (value <= 0d)
			value = 0d;
		if (TagKind.fhie == sourceUnit)
			return ConvertFromLargeUnit(value, targetUnit);
		return ConvertFromSmallUnit(value, targetUnit);
	}

	private static double ConvertFromLargeUnit(double value, TagKind targetUnit)
	{
		if (targetUnit == TagKind.fhie)
			return value;
		return value * 1000d;
	}

	private static double ConvertFromSmallUnit(double value, TagKind targetUnit)
	{
		if (targetUnit == TagKind.Option21)
			return value;
		return value / 1000d;
	}
}
