/*
 * A style resource that splits its text on spaces and turns each recognised word into a child
 * entry added to the context's cqmk collection. Each word is checked in order as a numeric value,
 * a known stroke style, an extern rule, or one of three named keywords; a word that matches none
 * is dropped.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.Collections.Generic;

internal sealed class StyleEntry : ResourceBase
{
	/// <summary>
	/// Stores the raw text and the context; both flags start false.
	/// </summary>
	public StyleEntry(string textOrSvgPath, ActionBase3 Context)
	{
		this.ancq = textOrSvgPath;
		this.anco = Context;
		this.anct = false;
		this.ancv = false;
	}

	public override void Visit(ActionBase3 Context)
	{
	}

	public override void ParseChildren()
	{
		// One special value is replaced, before splitting, by a style value read from the
		// context's bnfe.
		if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
        {
			this.ancq = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844736948));
		}
		// Non-blank words are pushed and then popped, so they are handled last to first; for three
		// words a b c, the order is c, b, a.
		Stack stack = new Stack();
		char[] separator = new char[]
		{
			' '
		};
		foreach (string text in StreamCopier.bepo(this.ancq, separator))
		{
			if (text.Trim().Length > 0)
			{
				stack.Push(text);
			}
		}
		while (stack.Count > 0)
		{
			string text2 = stack.Pop() as string;
			if (DocumentLoader2.IsNumericValue(text2))
			{
				FactoryProduct59 valueEntry = new FactoryProduct59(text2, this.anco);
				valueEntry.ancr = Formatter.cung(StringTable5.Lookup(-844703994), text2).ToString();
				// Numeric words and the named keywords are both added under this same key.
				this.anco.cqmk.Add(StringTable5.Lookup(-844703994), valueEntry);
			}
			else if (StrokeStyleBase.IsKnownStyle(text2))
			{
				FactoryProduct58 strokeEntry = new FactoryProduct58(text2, this.anco);
				strokeEntry.__n4ca8cf9009f605ed4059d796();
				this.anco.cqmk.Add(StringTable5.Lookup(-844704197), strokeEntry);
			}
			else if (FactoryProduct76.eiqd(text2))
			{
				ExternRule externRule = new ExternRule(text2, this.anco);
				externRule.__n4ca8cf9009f605ed4059d796();
				this.anco.cqmk.Add(StringTable5.Lookup(-844704272), externRule);
			}
			else if (text2.Equals(StringTable5.Lookup(-844700471)) || text2.Equals(StringTable5.Lookup(-844700450)) || text2.Equals(StringTable5.Lookup(-844700447)))
			{
				FactoryProduct59 namedEntry = new FactoryProduct59(text2, this.anco);
				// Only one of these three checks can match, and it sets ancr to the string paired
				// with that keyword.
				if (text2.Equals(StringTable5.Lookup(-844700471)))
				{
					namedEntry.ancr = StringTable5.Lookup(-844736497);
				}
				if (text2.Equals(StringTable5.Lookup(-844700450)))
				{
					namedEntry.ancr = StringTable5.Lookup(-844753496);
				}
				if (text2.Equals(StringTable5.Lookup(-844700447)))
				{
					namedEntry.ancr = StringTable5.Lookup(-844700427);
				}
				this.anco.cqmk.Add(StringTable5.Lookup(-844703994), namedEntry);
			}
		}
	}

	public System.Drawing.Drawing2D.DashStyle DashPattern;
	public bool Visible;
	public System.Drawing.Color LineColor = System.Drawing.Color.White;
	public float LineWidth = 1f;
}
