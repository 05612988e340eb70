/*
 * Parses a space-separated value string into typed parts and adds each part to the cqmk collection
 * of the owning element anco. Each token is tested in a fixed order: numeric, known stroke style,
 * a token accepted by FactoryProduct76.eiqd, then three fixed keywords. Tokens that match none of
 * these are dropped.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ElementParser4 : ResourceBase
{
	public Color strokeColor = Color.White;

	public DashStyle dashStyle;

	public bool hasStyle;

	public float width = 1f;

	public ElementParser4(string str, ActionBase3 structuralElement)
	{
		ancq = str;
		anco = structuralElement;
		anct = false;
		ancv = false;
	}

	public override void Attach(ActionBase3 structuralElement)
	{
	}

	public override void Build()
	{
		// When the text equals this marker string, it is swapped for a style value read from the
		// owning element, and that value is parsed instead.
		if (ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			ancq = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844736933));
		}
		// Tokens are pushed onto a stack and then popped, so they are handled last to first. For
		// "a b c" the order is c, b, a, which sets the order of the Add calls.
		Stack stack = new Stack();
		string[] array = StreamCopier.bepo(ancq, new char[] { ' ' });
		string[] array2 = array;
		foreach (string text in array2)
		{
			// Consecutive spaces produce blank pieces; the trim check stops those from becoming
			// tokens.
			if (text.Trim().Length > 0)
			{
				stack.Push(text);
			}
		}
		while (stack.Count > 0)
		{
			string text2 = stack.Pop() as string;
			// The numeric test runs first, so a token that passes it is never tried as a stroke
			// style or as an eiqd token.
			if (DocumentLoader2.IsNumericValue(text2))
			{
				FactoryProduct48 value = new FactoryProduct48(text2, anco);
				value.ancr = Formatter.cung(StringTable5.Lookup(-844703928), text2).ToString();
				anco.cqmk.Add(StringTable5.Lookup(-844703928), value);
				continue;
			}
			if (StrokeStyleBase.IsKnownStyle(text2))
			{
				FactoryProduct47 style = new FactoryProduct47(text2, anco);
				style.__n4ca8cf9009f605ed4059d796();
				anco.cqmk.Add(StringTable5.Lookup(-844704243), style);
				continue;
			}
			if (FactoryProduct76.eiqd(text2))
			{
				FactoryProduct46 color = new FactoryProduct46(text2, anco);
				color.__n4ca8cf9009f605ed4059d796();
				anco.cqmk.Add(StringTable5.Lookup(-844704318), color);
				continue;
			}
			// Each of the three keywords becomes a FactoryProduct48 whose ancr is set to a fixed
			// mapped string. It is added under the same key as a numeric token.
			if (text2.Equals(StringTable5.Lookup(-844700471)) || text2.Equals(StringTable5.Lookup(-844700450)) || text2.Equals(StringTable5.Lookup(-844700447)))
			{
				FactoryProduct48 keyword = new FactoryProduct48(text2, anco);
				if (text2.Equals(StringTable5.Lookup(-844700471)))
				{
					keyword.ancr = StringTable5.Lookup(-844736497);
				}
				if (text2.Equals(StringTable5.Lookup(-844700450)))
				{
					keyword.ancr = StringTable5.Lookup(-844753496);
				}
				if (text2.Equals(StringTable5.Lookup(-844700447)))
				{
					keyword.ancr = StringTable5.Lookup(-844700427);
				}
				anco.cqmk.Add(StringTable5.Lookup(-844703928), keyword);
			}
		}
	}
}
