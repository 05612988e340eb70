/*
 * Resolves an option value for a report element into eqwe, using the fixed key, a property text
 * from the element's context, or the raw value.
 */
using System;

internal sealed class NamedValueOption : ModelBase
{
	private string allowedValues = StringDecoder2.GetString(1580691005);

	public NamedValueOption(string value, ReportElement element)
	{
		eqwd = value;
		target = element;
		isActive = false;
		isEnabled = false;
		key = StringDecoder2.GetString(1580722351);
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		// The key stays in place when neither branch below matches.
		eqwe = key;
		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580691137));
		}
		else if (UtilityHelpers.Contains(allowedValues, string.Format(StringDecoder2.GetString(1580691177), eqwd), true))
		{
			// Reached only when the formatted value appears in allowedValues, matched through
			// UtilityHelpers.Contains with its flag set to true.
			eqwe = eqwd;
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
