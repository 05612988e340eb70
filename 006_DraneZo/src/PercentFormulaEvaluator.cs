/*
 * Computes a string value from an expression, resetting to the default on each call. One exact
 * expression reads a style value from the owner's parent. An expression without the marker token
 * is passed to Formatter.Compute only if it is numeric and not listed in keywords. An expression
 * with the marker is read as an integer percent of the owner's style value.
 */
using System;
using System.Linq;

internal sealed class PercentFormulaEvaluator : ResourceBase
{
	public PercentFormulaEvaluator(string expression, ActionBase3 owner)
	{
		this.Expression = expression;
		base.Owner = owner;
		base.DefaultValue = StringTable5.Lookup(-844740210);
		base.IsCached = false;
		base.IsDynamic = true;
	}

	public override void Evaluate()
	{
		base.Value = base.DefaultValue;
		if (this.Expression.Equals(StringTable5.Lookup(-844740205)))
		{
			base.Value = DocumentLoader2.GetStyleValue(base.Owner.Parent, StringTable5.Lookup(-844726018));
			return;
		}
		if (!StreamCopier.ContainsText(this.Expression, StringTable5.Lookup(-844751658), true))
		{
			if (!StreamCopier.ContainsText(this.keywords, StringTable5.Lookup(-844753871) + this.Expression + StringTable5.Lookup(-844753871), true))
			{
				if (DocumentLoader2.IsNumericValue(this.Expression))
				{
					base.Value = Formatter.Compute(StringTable5.Lookup(-844726018), this.Expression).ToString();
				}
			}
			return;
		}
		// Everything except the marker must parse as an integer; Convert.ToInt32 throws otherwise.
		int num = Convert.ToInt32(this.Expression.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
		string text = DocumentLoader2.GetStyleValue(base.Owner, StringTable5.Lookup(-844726018));
		if (StreamCopier.HasText(text) && DocumentLoader2.IsNumericValue(text))
		{
			// Math.Round on a decimal rounds halves to even, so a value of 5 at 50 gives 2.5,
			// stored as 2.
			base.Value = Convert.ToString(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(num) / 100m)));
		}
	}

	public override void Attach(ActionBase3 owner)
	{
	}

	private string keywords = StringTable5.Lookup(-844699454);
}
