/*
 * Parses a directive made of a number pair in parentheses and an optional bracketed option. It
 * passes the built result to the shared Context and then goes on parsing whatever text follows.
 * CanParse and the registration use the same decoded prefix, and Parse assumes that prefix is
 * present.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class PropertyParser : LocalizedParser
{
	public override bool CanParse(string text)
	{
		return text.StartsWith(StringDecoder2.GetString(1579453604));
	}

	public override ParseResult Parse(string text)
	{
		float first;
		// Drops the first five characters. The helper calls below take groups out of rest by
		// reference, so whatever is left afterwards is parsed further at the end.
		string rest = text.Substring(5);
		List<string> groups = Source.__n63a2b55540db0a0e457056ea(ref rest, LayoutUtils.DelimiterPair.Parentheses);
		if (groups.Count != 1)
		{
			throw new ParseException3(StringDecoder2.GetString(1579453624));
		}
		string[] parts = LayoutUtils.RemoveEmptyStrings(groups[0].Split(',', StringSplitOptions.None));
		if (parts.Length != 2)
		{
			throw new ParseException3(StringDecoder2.GetString(1579453624));
		}
		// Invariant culture keeps the decimal point fixed. For "(1.5, 2)" the parts parse to 1.5
		// and 2, and non-numeric text makes float.Parse throw.
		float b = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
		float z = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
		first = b;
		float second = z;
		List<string> list = Source.__n63a2b55540db0a0e457056ea(ref rest, LayoutUtils.DelimiterPair.Brackets);
		if (list.Count > 1)
		{
			throw new ParseException3(StringDecoder2.GetString(1579454291));
		}
		string option = list.Count > 0 ? list[0] : string.Empty;
		if (!(string.IsNullOrEmpty(option) || option.Equals(StringDecoder2.GetString(1580719090)) || option.Equals(StringDecoder2.GetString(1580665441)) || option.Equals(StringDecoder2.GetString(1580717644)) || option.Equals(StringDecoder2.GetString(1580711592))))
		{
			throw new ParseException3(StringDecoder2.GetString(1579454291));
		}
		ParseResult result = Context.__n166642d53b4b0288e94b873f(first, second, option, Context.__n9a1a2dd3d51afcc0699f6963());
		Context.__n67206bf16080d96ac3d76d42(LayoutUtils.WrapInList(result));
		if (Context.__n74ef283e775b4655a4fe4aef() || Context.__n983b5229357656f700594fe6())
		{
			Context.__nd1f6d890bc1cddfa42c1ca1d().Add(result);
		}
		__n323eae652a9aad5cdad4f7da(rest);
		return null;
	}

	internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> parsers)
	{
		parsers.Add(StringDecoder2.GetString(1579453604), this);
	}
}
