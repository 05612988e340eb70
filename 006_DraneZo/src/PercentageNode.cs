using System;

/// <summary>
/// Resolves a size that may be written as a percentage of a node's attribute value.
/// </summary>
internal sealed class PercentageNode : ResourceBase
{

	public PercentageNode(string path, ActionBase3 node)
	{
		ancq = path;
		anco = node;
		ancp = StringTable5.Lookup(-844740210);
	}

	/// <summary>
	/// Calculates the actual value.
	/// </summary>
	public override void Calculate()
	{
		// The value from the constructor is the result whenever none of the branches below assigns
		// one.
		ancr = ancp;
		if (ancq.Equals(StringTable5.Lookup(-844740205)))
			ancq = DocumentLoader2.GetAttributeText(anco.bnfe, StringTable5.Lookup(-844736841));
		if (anco.__n515fe23f9c07c9aa8e58173e().Equals(StringTable5.Lookup(-844725929)) && StreamCopier.bequ(ancq, StringTable5.Lookup(-844751658), true))
		{
			ancr = ancq;
			return;
		}
		if (StreamCopier.bequ(ancq, StringTable5.Lookup(-844751658), true))
		{
			// Convert.ToInt32 throws FormatException when the rest of the text, once the marker is
			// removed, is not an integer.
			int percent = Convert.ToInt32(ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
			string nodevalue = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844736841));
			if (StreamCopier.beqi(nodevalue) && DocumentLoader2.IsNumericValue(nodevalue))
			{
				// Example: a node value of 200 and a percent of 50 give 100. Math.Round on decimal
				// rounds halves to even, so 12.5 becomes 12.
				ancr = Convert.ToString(Math.Round(Convert.ToDecimal(nodevalue) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
			}
		}
		else if (DocumentLoader2.IsNumericValue(ancq))
		{
			ancr = Formatter.cung(StringTable5.Lookup(-844736841), ancq).ToString();
		}
	}

	public override void Initialize(ActionBase3 node)
	{
	}
}
