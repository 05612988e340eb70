/*
 * Computes a node's value against a style value looked up from its properties. A special text
 * copies the parent's value. Text ending in a suffix is taken as an integer percent of the current
 * style value. Other numeric text goes through Formatter.Evaluate. Otherwise the default stands.
 */
using System;

internal sealed class PercentageNode2 : ResourceBase
{
	public PercentageNode2(string nodeValue, ActionBase3 pset) : base()
	{
		text = nodeValue;
		properties = pset;
		defaultValue = StringTable5.Lookup(-844740210);
	}
	public override void SetContext(ActionBase3 propertySet)
	{
	}
	public override void Compute()
	{
		computedValue = defaultValue;
		// This is read from the node's own properties; the special-text branch below reads the
		// same key from properties.Parent instead.
		string parent = DocumentLoader2.GetStyleValue(properties, StringTable5.Lookup(-844705212));
		if (text.Equals(StringTable5.Lookup(-844740205)))
		{
			computedValue = DocumentLoader2.GetStyleValue(properties.Parent, StringTable5.Lookup(-844705212));
		}
		else
		{
			if (text.EndsWith(StringTable5.Lookup(-844751658)))
			{
				// The text with the suffix removed must parse as an integer, or Convert.ToInt32
				// throws.
				int percent = System.Convert.ToInt32(text.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
				if (StreamCopier.HasText(parent) && DocumentLoader2.IsNumericValue(parent))
				{
					// Computed in decimal: a style value of 200 and a percent of 15 give 200 ×
					// 0.15 = 30. Math.Round on decimal rounds halves to even, so 5 at 50 percent
					// gives 2. A non-numeric style value leaves the default.
					computedValue = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(parent) * (System.Convert.ToDecimal(percent) / System.Convert.ToDecimal(100)))));
				}
			}
			else
			{
				if (DocumentLoader2.IsNumericValue(text))
				{
					// Plain numeric text is evaluated against the same style key, and the result
					// is stored as a string.
					computedValue = System.Convert.ToString(Formatter.Evaluate(StringTable5.Lookup(-844705212), text));
				}
			}
		}
	}
}
