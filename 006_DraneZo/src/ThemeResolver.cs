/*
 * Resolves a value against a fixed list of names, falling back to a default key when the list does
 * not contain the value.
 */
using System;


internal sealed class ThemeResolver : ModelBase
{
	private string knownNames = StringDecoder2.GetString(1580679186);

	public ThemeResolver(string value, ReportElement element)
	{
		eqwd = value;
		target = element;
		isActive = true;
		key = StringDecoder2.GetString(1580679383);
		isEnabled = false;
	}

		public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

		public override void __nb8defe3c7382b964bf469f5e()
	{
		eqwe = key;
		// The value is wrapped in the delimiter on both sides, so only a whole-name match counts.
		if (UtilityHelpers.Contains(knownNames, StringDecoder2.GetString(1580709144) + eqwd + StringDecoder2.GetString(1580709144), true))
		{
			eqwe = eqwd;
		}
	}
}
