/*
 * Splits the space-separated text in ancq into tokens and adds one child item per recognised token
 * to anco.cqmk, keyed by the kind of token. Load does all of the work, and Attach does nothing.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed class FactoryProduct41 : ResourceBase
{
	public Color FillColor = Color.White;

	public System.Drawing.Drawing2D.DashStyle DashStyle;

	public bool IsEnabled;

	public float StrokeWidth = 1f;

	public FactoryProduct41(string op, ActionBase3 g)
	{
		ancq = op;
		anco = g;
		anct = false;
		ancv = false;
	}

	public override void Attach(ActionBase3 g)
	{
	}

	public override void Load()
	{
		// When the whole text equals one particular value, it is replaced by a style value looked
		// up through anco.bnfe before splitting.
		if (ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			ancq = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844737020));
		}
		string st;
		// Non-blank tokens are pushed onto a stack, so they are handled last to first; empty
		// pieces left by repeated spaces are dropped.
		Stack stack = new Stack();
		string[] parts = StreamCopier.bepo(ancq, new char[] { ' ' });
		foreach (string s in parts)
		{
			if (s.Trim().Length > 0)
			{
				stack.Push(s);
			}
		}
		while (stack.Count > 0)
		{
			st = stack.Pop() as string;
			// The checks run in this order and the first match wins: number, stroke style, color,
			// then three keywords. A token matching none is skipped silently.
			if (DocumentLoader2.IsNumericValue(st))
			{
				FactoryProduct44 widthItem = new FactoryProduct44(st, anco);
				widthItem.ancr = Formatter.cung(StringTable5.Lookup(-844704080), st).ToString();
				anco.cqmk.Add(StringTable5.Lookup(-844704080), widthItem);
			}
			else if (StrokeStyleBase.IsKnownStyle(st))
			{
				LabelledItem styleItem = new LabelledItem(st, anco);
				styleItem.Load();
				anco.cqmk.Add(StringTable5.Lookup(-844704139), styleItem);
			}
			else if (FactoryProduct76.eiqd(st))
			{
				FactoryProduct42 colorItem = new FactoryProduct42(st, anco);
				colorItem.Load();
				anco.cqmk.Add(StringTable5.Lookup(-844704470), colorItem);
			}
			else if (st.Equals(StringTable5.Lookup(-844700471)) || st.Equals(StringTable5.Lookup(-844700450)) || st.Equals(StringTable5.Lookup(-844700447)))
			{
				FactoryProduct44 keywordItem = new FactoryProduct44(st, anco);
				if (st.Equals(StringTable5.Lookup(-844700471)))
				{
					keywordItem.ancr = StringTable5.Lookup(-844736497);
				}
				if (st.Equals(StringTable5.Lookup(-844700450)))
				{
					keywordItem.ancr = StringTable5.Lookup(-844753496);
				}
				if (st.Equals(StringTable5.Lookup(-844700447)))
				{
					keywordItem.ancr = StringTable5.Lookup(-844700427);
				}
				// Keyword tokens are stored under the same key as numeric tokens.
				anco.cqmk.Add(StringTable5.Lookup(-844704080), keywordItem);
			}
		}
	}
}
