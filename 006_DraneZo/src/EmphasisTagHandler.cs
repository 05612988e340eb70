/*
 * Handles two tag forms that take one brace-delimited argument. The argument is rendered and
 * written to the source, and then the rest of the text is parsed. The second tag also wraps the
 * content in fixed prefix and suffix strings. A placeholder result is written in bold, and the
 * previous font style is restored afterwards.
 */
using System;

internal sealed partial class EmphasisTagHandler : LocalizedParser
{
	private static readonly string[] tags = new string[] {StringDecoder2.GetString(1579451022), StringDecoder2.GetString(1579451011)};
	public override bool CanParse(string text)
	{
		return FindTag(text) != null;
	}
	public override ParseResult Parse(string text)
	{
		string tag = FindTag(text);
		// Trimming before cutting off the tag matches FindTag, which tests the trimmed text.
		string rest = text.TrimStart().Substring(tag.Length);
		System.Collections.Generic.List<string> arguments = Source.ReadArguments(ref rest, LayoutUtils.DelimiterPair.Braces);
		if (arguments.Count != 1)
		{
			throw new ParseException3(tag + StringDecoder2.GetString(1579451030));
		}
		// A null render result becomes the placeholder string, so it also takes the bold path.
		string content = Context.GetRenderer().Render(arguments[0]) ?? StringDecoder2.GetString(1581071361);
		bool isPlaceholder = content == StringDecoder2.GetString(1581071361);
		System.Drawing.FontStyle previousStyle = Context.GetFontStyle();
		if (isPlaceholder)
		{
			Context.SetFontStyle(System.Drawing.FontStyle.Bold, true);
		}
		string output = (tag == StringDecoder2.GetString(1579451011) ? StringDecoder2.GetString(1580704169) : string.Empty) + content + (tag == StringDecoder2.GetString(1579451011) ? StringDecoder2.GetString(1580704161) : string.Empty);
		Source.Write(output, string.Empty);
		if (isPlaceholder)
		{
			Context.SetFontStyle(previousStyle, true);
		}
		ParseRemainder(rest);
		return null;
	}
	private static string FindTag(string text)
	{
		foreach (var tag in tags)
		{
			// Tags are tried in array order and the first prefix match wins.
			if (text.Trim().StartsWith(tag))
			{
				return tag;
			}
		}
		return null;
	}
	internal override void Initialize(System.Collections.Generic.Dictionary<string, LocalizedParser> registry)
	{
		foreach (var tag in tags)
		{
			// Dictionary.Add throws if a tag is already registered.
			registry.Add(tag, this);
		}
	}
}
