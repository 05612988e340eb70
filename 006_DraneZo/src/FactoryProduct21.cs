/*
 * Resolves an expression string into a result, starting from a default string set in the
 * constructor. An expression equal to a marker copies a style value from the action's element. One
 * ending in a suffix takes that percentage of the style value. A numeric one goes to the
 * formatter.
 */
using System;

internal sealed class FactoryProduct21 : ResourceBase
{
	public FactoryProduct21(string expression, ActionBase3 action)
	{
		this.ancq = expression;
		this.anco = action;
		this.anct = false;
		this.ancp = StringTable5.Lookup(-844740210);
	}

	public override void ResolveValue()
	{
		this.ancr = this.ancp;
		string text = string.Empty;
		if (this.anco != null)
		{
			text = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844702871));
		}
		if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			this.ancr = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844702871));
			return;
		}
		if (this.ancq.EndsWith(StringTable5.Lookup(-844751658)))
		{
			// Convert.ToInt32 throws a FormatException if what remains after removing the suffix
			// is not an integer.
			int num = Convert.ToInt32(this.ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
			if (StreamCopier.beqi(text) && DocumentLoader2.IsNumericValue(text))
			{
				// For example, style value 200 and remainder 50 give round(200 * 50 / 100) = 100.
				// A non-numeric or rejected style value keeps the default.
				this.ancr = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(num) / Convert.ToDecimal(100)))));
			}
			return;
		}
		if (DocumentLoader2.IsNumericValue(this.ancq))
		{
			this.ancr = Convert.ToString(Formatter.cung(StringTable5.Lookup(-844702871), this.ancq));
		}
	}

	public override void Initialize(ActionBase3 action)
	{
	}
}
