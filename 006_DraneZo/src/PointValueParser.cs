/*
 * Parses a command that starts with a decoded prefix, using the text after its first four
 * characters. That text must hold exactly one parenthesized group with two comma-separated floats,
 * giving a position, followed by at least one braced group of strings. These open a block at the
 * position, and any text after the marker is then parsed further.
 */
using System;
using System.Collections.Generic;

internal sealed class PointValueParser : LocalizedParser
{
	public override bool CanParse(string text)
	{
		return text.StartsWith(StringDecoder2.GetString(1579454422));
	}

	public override ParseResult Parse(string text)
	{
		string rest = text.Substring(4);
		// rest is passed by ref, so the later brace extraction and the remainder parsing see
		// whatever this call leaves in it.
		List<string> textBlocks = Source.ExtractGroups(ref rest, LayoutUtils.DelimiterPair.Parentheses);
		if (textBlocks.Count != 1)
		{
			throw new ParseException3(StringDecoder2.GetString(1579454443));
		}
		// Empty entries are removed before counting, so "1,,2" still yields the two coordinates.
		string[] initialPosition = LayoutUtils.RemoveEmptyStrings(textBlocks[0].Split(new char[]
		{
			','
		}));
		if (initialPosition.Length != 2)
		{
			throw new ParseException3(StringDecoder2.GetString(1579454443));
		}
		float x = float.Parse(initialPosition[0].Trim());
		float y = float.Parse(initialPosition[1].Trim());
		List<string> textStrings = Source.ExtractGroups(ref rest, LayoutUtils.DelimiterPair.Braces);
		if (textStrings.Count == 0)
		{
			throw new ParseException3(StringDecoder2.GetString(1579454342));
		}
		// Opens the block, writes the braced strings, and lowers ContextLevel by one, all before
		// the trailing text is parsed. Parse always returns null, so results go only through
		// Context and Source.
		Context.BeginBlock(x, y, true);
		Source.WriteStrings(textStrings);
		AttributeNamespace context = Context;
		context.ContextLevel = context.ContextLevel - 1;
		this.ParseRemainder(LayoutUtils.TrimAfterMarker(rest));
		return null;
	}

	internal override void Register(Dictionary<string, LocalizedParser> parsers)
	{
		// Registers under the same prefix that CanParse tests for.
		parsers.Add(StringDecoder2.GetString(1579454422), this);
	}
}
