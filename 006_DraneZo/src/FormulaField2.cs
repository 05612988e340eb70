/*
 * Computes a string result, eqwe, from the name the field was built with, eqwd, often using
 * property text read from a target report element. The compute override picks one of four cases.
 * One exact name reads the property directly, and a name containing a marker scales the property
 * by a percentage. Names listed in knownNames map to fixed strings or scale by 1.2, and anything
 * else is parsed as a length. The other override does nothing.
 */
using System;

internal sealed class FormulaField2 : ModelBase
{
	private string knownNames = StringDecoder2.GetString(1580657551);

	public FormulaField2(string name, ReportElement element)
	{
		eqwd = name;
		target = element;
		key = StringDecoder2.GetString(1580684730);
		isActive = true;
		isEnabled = true;
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		// key is the result left in place whenever a case finds no property text.
		eqwe = key;
		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580726158));
		}
		else if (UtilityHelpers.Contains(eqwd, StringDecoder2.GetString(1580711229), true))
		{
			// The text left after removing the marker must be an integer, or Convert.ToInt32
			// throws FormatException. Decimal Math.Round rounds halves to even, so a property of 5
			// at 50 percent gives 2.5, which is stored as 2.
			int percent = Convert.ToInt32(eqwd.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
			string text = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580726158));
			if (UtilityHelpers.HasLength(text))
			{
				eqwe = Convert.ToString(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
			}
		}
		else if (UtilityHelpers.Contains(knownNames, string.Format(StringDecoder2.GetString(1580691177), eqwd), true))
		{
			// These checks are not chained with else, so every comparison runs, but each assigns
			// only on an exact match.
			if (eqwd.Equals(StringDecoder2.GetString(1580657219)))
			{
				eqwe = StringDecoder2.GetString(1580680082);
			}
			if (eqwd.Equals(StringDecoder2.GetString(1580657232)))
			{
				eqwe = StringDecoder2.GetString(1580657254);
			}
			if (eqwd.Equals(StringDecoder2.GetString(1580657278)))
			{
				eqwe = StringDecoder2.GetString(1580680021);
			}
			if (eqwd.Equals(StringDecoder2.GetString(1580679283)))
			{
				eqwe = StringDecoder2.GetString(1580684730);
			}
			if (eqwd.Equals(StringDecoder2.GetString(1580657266)))
			{
				eqwe = StringDecoder2.GetString(1580657158);
			}
			if (eqwd.Equals(StringDecoder2.GetString(1580657177)))
			{
				eqwe = StringDecoder2.GetString(1580657199);
			}
			if (eqwd.Equals(StringDecoder2.GetString(1580657190)))
			{
				eqwe = StringDecoder2.GetString(1580657207);
			}
			if (eqwd.Equals(StringDecoder2.GetString(1580657358)))
			{
				string text2 = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580726158));
				if (UtilityHelpers.HasLength(text2))
				{
					// The property is multiplied by 1.2 and rounded, so a property of 10 gives 12.
					eqwe = Convert.ToString(Convert.ToInt32(Math.Round((double)((float)Convert.ToDecimal(text2) * 1.2f))));
				}
			}
			// Every known name other than the last ends here; only that last name divides the
			// property by 1.2.
			if (!eqwd.Equals(StringDecoder2.GetString(1580657373)))
			{
				return;
			}
			string text3 = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580726158));
			if (UtilityHelpers.HasLength(text3))
			{
				eqwe = Convert.ToString(Convert.ToInt32(Math.Round((double)((float)Convert.ToDecimal(text3) / 1.2f))));
			}
		}
		else
		{
			eqwe = UnitParser.ParseLength(StringDecoder2.GetString(1580726158), eqwd).ToString();
		}
	}

	/// <summary>
	/// Leaves the element untouched; all computation happens in the other override.
	/// </summary>
	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
