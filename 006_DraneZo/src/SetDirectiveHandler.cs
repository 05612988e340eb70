/*
 * Handles text starting with a fixed prefix. It registers itself under that prefix and sets a flag
 * on Source. It then passes on the text after its first 13 characters and returns null.
 */
using System.Collections.Generic;

internal sealed class SetDirectiveHandler : LocalizedParser
{
	public override bool CanParse(string text)
	{
		return text.StartsWith(StringDecoder2.GetString(1579454396));
	}

	public override ParseResult Parse(string text)
	{
		Source.__n02722e8b41310f2e41bf9242(true);
		__n323eae652a9aad5cdad4f7da(text.Substring(13));
		return null;
	}

	internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> parsers)
	{
		parsers.Add(StringDecoder2.GetString(1579454396), this);
	}
}
