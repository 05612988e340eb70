/*
 * Resolves a stored text value into ancr. A percentage becomes a whole number relative to the
 * action's spacing; another numeric value is passed through Formatter.cung.
 */
using System;

internal sealed class PercentageValueHandler : ResourceBase
{
	public PercentageValueHandler(string value, ActionBase3 action)
	{
		this.ancq = value;
		this.anco = action;
		this.anct = true;
		this.ancv = true;
	}

	public override void ResolveValue()
	{
		// A value equal to this table string is first replaced by attribute text read from the
		// action's bnfe, so the checks below see that text.
		if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			this.ancq = DocumentLoader2.GetAttributeText(this.anco.bnfe, StringTable5.Lookup(-844727242));
		}
		if (StreamCopier.bequ(this.ancq, StringTable5.Lookup(-844751658), true))
		{
			int spacing = DocumentLoader2.GetSpacing(this.anco);
			// A hidden action makes the method return without setting ancr.
			if (DocumentLoader2.IsHidden(this.anco))
			{
				ActionBase3 ancestor;
				DocumentLoader2.FindAncestor(this.anco, StringTable5.Lookup(-844717399), out ancestor);
				return;
			}
			// The marker string is removed and the rest trimmed before Convert.ToInt32, which
			// throws FormatException for a fraction. Math.Round on decimal rounds halves to even:
			// spacing 250 with percent 30 gives 75, and spacing 5 with percent 50 gives 2.5, which
			// rounds to 2.
			int percent = Convert.ToInt32(this.ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
			this.ancr = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(spacing) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
			return;
		}
		else
		{
			if (DocumentLoader2.IsNumericValue(this.ancq))
			{
				this.ancr = Formatter.cung(StringTable5.Lookup(-844727242), this.ancq).ToString();
			}
			return;
		}
	}

	public override void Bind(ActionBase3 action)
	{
	}
}
