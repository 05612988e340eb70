/*
 * Resolves an amount for a unit name that each subclass chooses. It reads the attribute when the
 * value is a marker, scales a percentage against the style value, or formats a plain number
 * through Formatter.cung.
 */
using System;

internal abstract class OperatorBase3 : NoOpVisitorBase
{
	public OperatorBase3(string value, ActionBase3 action)
	{
		this.ancq = value;
		this.anco = action;
		this.ancp = StringTable5.Lookup(-844740210);
	}

	public override void ResolveAmount()
	{
		this.ancr = this.ancp;
		if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			this.ancq = DocumentLoader2.GetAttributeText(this.anco.bnfe, this.GetUnitName());
		}
		if (StreamCopier.bequ(this.ancq, StringTable5.Lookup(-844751658), true))
		{
			// The marker is stripped and the rest is parsed as an integer, then applied to the
			// numeric style value; for example 50 against a style value of 30 gives 15, and a
			// missing or non-numeric style value leaves the default.
			int percent = Convert.ToInt32(this.ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
			string text = DocumentLoader2.GetStyleValue(this.anco, this.GetUnitName());
			if (StreamCopier.beqi(text) && DocumentLoader2.IsNumericValue(text))
			{
				this.ancr = Convert.ToString(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
				return;
			}
		}
		else if (DocumentLoader2.IsNumericValue(this.ancq))
		{
			this.ancr = Formatter.cung(this.GetUnitName(), this.ancq).ToString();
		}
	}

	protected abstract string GetUnitName();
}
