/*
 * Resolves a style value string into ancr, starting from the default in ancp, which is kept when
 * the text has more than one space-separated token.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class PercentageResolver : ResourceBase
{
	public PercentageResolver(string value, ActionBase3 context)
	{
		this.ancq = value;
		this.anco = context;
		this.ancp = StringTable5.Lookup(-844740210);
	}

	public override void Resolve()
	{
		this.ancr = this.ancp;
		string text = Regex.Replace(this.ancq, StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260));
		string text2 = text.Trim();
		char[] separator = new char[1];
		separator[0] = ' ';
		if (text2.Split(separator).Length > 1)
		{
			return;
		}
		if (this.anco.__n515fe23f9c07c9aa8e58173e().Equals(StringTable5.Lookup(-844725929)) && StreamCopier.bequ(this.ancq, StringTable5.Lookup(-844751658), true))
		{
			this.ancr = this.ancq;
			return;
		}
		// A marker-qualified number is scaled by a numeric style value: a style value of 200 with
		// number 50 gives round(200 × 0.5) = 100. Otherwise a plain numeric value goes through
		// Formatter.cung.
		if (StreamCopier.bequ(this.ancq, StringTable5.Lookup(-844751658), true))
		{
			int num = Convert.ToInt32(this.ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
			string text3 = DocumentLoader2.GetStyleValue(this.anco, StringTable5.Lookup(-844738425));
			if (StreamCopier.beqi(text3) && DocumentLoader2.IsNumericValue(text3))
			{
				this.ancr = Convert.ToString(Math.Round(Convert.ToDecimal(text3) * (Convert.ToDecimal(num) / 100m)));
				return;
			}
		}
		else if (DocumentLoader2.IsNumericValue(this.ancq))
		{
			this.ancr = Formatter.cung(StringTable5.Lookup(-844738425), this.ancq).ToString();
		}
	}

	public override void SetContext(ActionBase3 context)
	{
	}
}
