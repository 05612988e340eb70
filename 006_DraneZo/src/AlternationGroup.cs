/*
 * Holds a head node built from an encoding and a tag char, a Quantifier and a list of alternative
 * nodes, and writes them out with '|' marks chosen by the Quantifier and a closing ')'. Dispose
 * clears the very list passed to the constructor.
 */
using System.Collections.Generic;

internal sealed class AlternationGroup : ResourceBase2
{
	internal readonly CharCodeNode Head;

	internal Quantifier Quantifier;

	internal readonly List<CharCodeNode> Alternatives;

	internal AlternationGroup(int pdfEncoding, char tag, List<CharCodeNode> alternatives)
		: base(NodeKind13.Alternation)
	{
		Head = new CharCodeNode(pdfEncoding, tag);
		Alternatives = alternatives;
	}

	internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
	{
		writer.cgwq(Head).cgvz(StringDecoder2.GetString(1579581732));
		// Quantifier values above 1 write a '|' before the head's evac value.
		if ((int)Quantifier > 1)
		{
			writer.cgvy('|');
		}
		writer.cguu(Head.evac);
		writer.cgwp(Alternatives);
		if (FixedPointMath.IsOdd((int)Quantifier))
		{
			writer.cgvy('|');
		}
		writer.cgvy(')');
	}

	public override void Dispose()
	{
		Alternatives.Clear();
	}
}
