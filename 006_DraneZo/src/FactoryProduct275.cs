/*
 * Computes a value for a named property. Depending on the name, it reads a style value, takes a
 * percentage of a base style value, keeps a listed keyword as it is, or passes a number to
 * Formatter. If none of these applies, the default from the constructor stays.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;

internal sealed class FactoryProduct275 : ResourceBase
{
	 private string keywords = StringTable5.Lookup(-844885194);
	 
	 public FactoryProduct275(string name, ActionBase3 context)
	 {
		ancq = name;
		anco = context;
		ancp = StringTable5.Lookup(-844750239);
		anct = true;
	 }

	 
	 public override void SetContext(ActionBase3 context)
	 {
	 }

	 
	 public override void Evaluate()
	 {
		ancr = ancp;
		if (ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844738339));
		}
		else if (StreamCopier.bequ(ancq, StringTable5.Lookup(-844751658), true))
		{
			// The percent is what remains after removing the marker and trimming. Decimal
			// Math.Round rounds halves to even, so a base of 5 at 50 percent gives 2.
			int percent = System.Convert.ToInt32(ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
			string baseValue = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844738339));
			if (StreamCopier.beqi(baseValue) && DocumentLoader2.IsNumericValue(baseValue))
			{
				ancr = System.Convert.ToString(System.Math.Round(System.Convert.ToDecimal(baseValue) * (System.Convert.ToDecimal(percent) / System.Convert.ToDecimal(100))));
			}
		}
		else if (StreamCopier.bequ(keywords, string.Format(StringTable5.Lookup(-844709192), ancq), true))
		{
			ancr = ancq;
		}
		else if (DocumentLoader2.IsNumericValue(ancq))
		{
			ancr = Formatter.cung(StringTable5.Lookup(-844738339), ancq).ToString();
		}
	 }
}
