/*
 * Resolves an expression into a result, starting from a default set in the constructor. A suffixed
 * expression gives a percentage of the formatted style value read from the action itself. A marker
 * expression copies the style value from the action's element. Anything else is passed to the
 * formatter under the same style key.
 */
using System;

internal sealed class FactoryProduct97 : ResourceBase
{
	public FactoryProduct97(string expression, ActionBase3 action)
	{
		this.ancq = expression;
		this.anco = action;
		this.ancp = StringTable5.Lookup(-844755877);
		this.anct = false;
	}

	public override void Initialize(ActionBase3 action)
	{
	}

	public override void ResolveValue()
	{
		this.ancr = this.ancp;
		if (StreamCopier.bequ(this.ancq, StringTable5.Lookup(-844751658), true))
		{
			string text = this.ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim();
			// ParseIntOrMin reports failure with int.MinValue, and the default result is then
			// kept.
			if (Conversions.ParseIntOrMin(text) != int.MinValue)
			{
				string text2 = DocumentLoader2.GetStyleValue(this.anco, StringTable5.Lookup(-844729875));
				if (StreamCopier.beqi(text2) && DocumentLoader2.IsNumericValue(text2))
				{
					int num = Formatter.cung(StringTable5.Lookup(-844729875), text2);
					// For example, formatted value 30 and remainder 150 give round(30 * 150 / 100)
					// = 45.
					this.ancr = Convert.ToString(Math.Round(Convert.ToDecimal(num) * (Convert.ToDecimal(Convert.ToInt32(text)) / Convert.ToDecimal(100))));
				}
			}
			return;
		}
		if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			this.ancr = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844729875));
			return;
		}
		this.ancr = Formatter.cung(StringTable5.Lookup(-844729875), this.ancq).ToString();
	}
}
