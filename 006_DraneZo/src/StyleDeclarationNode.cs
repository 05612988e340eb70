/*
 * Parses a space-separated declaration string into typed parts registered on the owning action.
 * Parse may first replace the text with an attribute of the owner. It then classifies each token
 * as a number, a known stroke style, a name FactoryProduct76 accepts, or one of three keywords,
 * and adds a matching object to the owner's cqmk under a per-kind key. Accept does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StyleDeclarationNode : ResourceBase
{
	public Color LineColor = Color.White;

	public DashStyle LineDash;

	public bool IsSet;

	public float LineWidth = 1f;

	public StyleDeclarationNode(string text, ActionBase3 owner)
	{
		ancq = text;
		anco = owner;
		anct = false;
		ancv = false;
	}

	public override void Accept(ActionBase3 action)
	{
	}

	public override void Parse()
	{
		// When the text equals this table string, the actual value is read from the owner's
		// attribute instead.
		if (ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			ancq = DocumentLoader2.GetAttributeText(anco.bnfe, StringTable5.Lookup(-844704985));
		}
		// The stack reverses the tokens, so the last word is handled first; tokens matching no
		// branch are dropped.
		Stack stack = new Stack();
		string[] parts = StreamCopier.bepo(ancq, new char[1] { ' ' });
		foreach (string value in parts)
		{
			stack.Push(value);
		}
		while (stack.Count > 0)
		{
			string text = stack.Pop() as string;
			if (DocumentLoader2.IsNumericValue(text))
			{
				NamePathParser parser = new NamePathParser(text, anco);
				parser.ancr = Formatter.cung(StringTable5.Lookup(-844737089), text).ToString();
				anco.cqmk.Add(StringTable5.Lookup(-844737089), parser);
			}
			else if (StrokeStyleBase.IsKnownStyle(text))
			{
				FactoryProduct55 product = new FactoryProduct55(text, anco);
				product.__n4ca8cf9009f605ed4059d796();
				anco.cqmk.Add(StringTable5.Lookup(-844737118), product);
			}
			else if (FactoryProduct76.eiqd(text))
			{
				NamedSource2 namedSource = new NamedSource2(text, anco);
				namedSource.__n4ca8cf9009f605ed4059d796();
				anco.cqmk.Add(StringTable5.Lookup(-844737131), namedSource);
			}
			else if (text.Equals(StringTable5.Lookup(-844700471)) || text.Equals(StringTable5.Lookup(-844700450)) || text.Equals(StringTable5.Lookup(-844700447)))
			{
				NamePathParser keywordParser = new NamePathParser(text, anco);
				if (text.Equals(StringTable5.Lookup(-844700471)))
				{
					keywordParser.ancr = StringTable5.Lookup(-844736497);
				}
				if (text.Equals(StringTable5.Lookup(-844700450)))
				{
					keywordParser.ancr = StringTable5.Lookup(-844753496);
				}
				if (text.Equals(StringTable5.Lookup(-844700447)))
				{
					keywordParser.ancr = StringTable5.Lookup(-844700427);
				}
				anco.cqmk.Add(StringTable5.Lookup(-844737089), keywordParser);
			}
		}
	}
}
