/*
 * Parser for text that starts with a looked-up prefix, and Load registers it under that same key.
 * Parsing resets the resolver, stores a trimmed name and returns null.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceProtocolHandler : ParserBase2
{
	public override bool CanParse(string text)
	{
		return text.StartsWith(StringTable5.Lookup(-843777991));
	}
	public override CommandResult ParseCore(string text)
	{
		this.Resolver.__n995b5bf32c30fb235c973342();
		// Drops the first seven characters before trimming; text shorter than seven characters
		// makes Substring throw.
		this.SetCurrentName(TextUtils.TrimBeforeSuffix(text.Substring(7)));
		return null;
	}
	internal override void Load(Dictionary<string, ParserBase2> parsers)
	{
		parsers.Add(StringTable5.Lookup(-843777991), this);
	}
}
