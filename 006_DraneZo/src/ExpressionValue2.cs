/*
 * Resolves an expression held in eqwd into a value in eqwe. It starts from the default in key. One
 * exact expression copies a property from the target's context. Expressions containing a marker
 * are read as an integer percentage of the target's numeric property. Other expressions either
 * pass through when found in supportedValues or are parsed as a length when numeric.
 */
#nullable enable

internal sealed class ExpressionValue2 : ModelBase
{
	private string supportedValues = StringDecoder2.GetString(1580681188);

	public ExpressionValue2(string expression, ReportElement element)
	{
		eqwd = expression;
		target = element;
		isActive = false;
		key = StringDecoder2.GetString(1580681014);
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		// Seeding eqwe with key means any path that returns without assigning, such as a
		// non-numeric base value, leaves the default in place.
		eqwe = key;
		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580681102));
			return;
		}
		if (UtilityHelpers.Contains(eqwd, StringDecoder2.GetString(1580711229), true))
		{
			// After the marker is removed the rest must be an integer, or Convert.ToInt32 throws;
			// with percent 25 and a base of 10, 10 * 0.25 = 2.5, which Math.Round's default
			// to-even rule turns into 2.
			int percent = System.Convert.ToInt32(eqwd.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
			string baseValue = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580681102));
			if (UtilityHelpers.HasLength(baseValue) && MarkupLoader.IsNumeric(baseValue))
			{
				eqwe = System.Convert.ToString(System.Math.Round(System.Convert.ToDecimal(baseValue) * (System.Convert.ToDecimal(percent) / 100)));
				return;
			}
		}
		else
		{
			// The expression is wrapped by a format pattern before the case-insensitive lookup, so
			// it matches only as a formatted entry within the list.
			if (UtilityHelpers.Contains(supportedValues, string.Format(StringDecoder2.GetString(1580691177), eqwd), true))
			{
				eqwe = eqwd;
				return;
			}
			if (MarkupLoader.IsNumeric(eqwd))
			{
				eqwe = UnitParser.ParseLength(StringDecoder2.GetString(1580681102), eqwd).ToString();
			}
		}
	}
}
