/*
 * Turns text into a list of stream factories along one of three routes: bracketed list text, plain
 * names, or decoded text resolved as a resource. Each rejection reports a table message through
 * gfpd and returns an empty list. A resolved item is returned as is, and an unresolved name is
 * wrapped with ResultKind2.None.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ValueParser2
	: ResolverBase5
{
	internal NodeList7<IStreamFactory> Parse(string text, bool decode)
	{
		// Null or empty text skips this branch. A lone "[" fails the closing check because its
		// last character is '['.
		if (!string.IsNullOrEmpty(text) && text[0] == '[')
		{
			if (text[text.Length - 1] != ']')
			{
				gfpd(StringTable5.Lookup(-845063874));
				return new NodeList7<IStreamFactory>();
			}
			// Only the text between the brackets is passed on, so "[]" yields an empty string.
			return new ListParser().arei(text.Substring(1, text.Length - 2));
		}
		if (!decode)
		{
			return new NameParser().gyek(text);
		}
		// The text is converted to bytes, passed through ByteBuffer2.bfzu, converted back with the
		// same encoding and then tokenized.
		NodeList7<string> val = new Tokenizer3(gfpb()).fwvh(EncodingFactory.bgyt().GetString(ByteBuffer2.bfzu(new List<byte>(EncodingFactory.bgyt().GetBytes(text))).ToArray()));
		if (val.fnmi())
		{
			gfpd(StringTable5.Lookup(-845063711));
			return new NodeList7<IStreamFactory>();
		}
		string str = val.fnmk();
		// Any character that CharClassifier.amal flags rejects the whole input, using the same
		// message as a missing ']'.
		for (int i = 0; i < str.Length; i++)
		{
			if (CharClassifier.amal(str[i]))
			{
				gfpd(StringTable5.Lookup(-845063874));
				return new NodeList7<IStreamFactory>();
			}
		}
		NodeList7<IStreamFactory> val2 = new ResourceLookup(gfpb()).dzku(val.fnmk());
		// The lookup result is returned unchanged only when fnmi is true or its reader reports
		// Found.
		if (val2.fnmi() || val2.fnmk().GetReader() == ResultKind2.Found)
		{
			return val2;
		}
		IStreamFactory val3 = new ResourceItem(val.fnmk(), ResultKind2.None);
		return new NodeList7<IStreamFactory>(val3);
	}
}
