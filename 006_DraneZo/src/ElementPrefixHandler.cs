/*
 * Parses two tag prefixes, taken in order from a two-entry table, and registers this parser under
 * each of them in a tag-to-parser dictionary. CanParse and Parse both match the start of the
 * remaining HTML against that table. Parse skips a fixed number of characters for the matched tag
 * and requires exactly one brace-delimited argument. It then emits text through Source while
 * raising or lowering the Context nesting level. Whatever text follows is passed on to
 * ParseRemaining, and Parse returns null.
 */
using System;
using System.Collections.Generic;

internal sealed class ElementPrefixHandler : LocalizedParser
{
	private static readonly string[] Prefixes = new string[] {
		StringDecoder2.GetString(1579452754),
		StringDecoder2.GetString(1579452792)
	};

	/// <summary>
	/// Returns the first table entry the input starts with, or null if none match, so the order of
	/// Prefixes decides which tag wins when both could match.
	/// </summary>
	public static string FindPrefix(string remainingHTML)
	{
		foreach (string tag in Prefixes)
		{
			if (remainingHTML.StartsWith(tag))
				return tag;
		}
		return null;
	}

	public override bool CanParse(string remainingHTML)
	{
		return FindPrefix(remainingHTML) != null;
	}

	public override ParseResult Parse(string remainingHTML) {
		string currentTag = FindPrefix(remainingHTML);
		string tagContent = null;
		// The cut is 6 characters when the matched tag starts with this decoded marker and 4
		// otherwise; these counts must equal the lengths of the two prefixes.
		if (currentTag.StartsWith(StringDecoder2.GetString(1579507675)))
		{
			tagContent = remainingHTML.Substring(6);
		}
		else
		{
			tagContent = remainingHTML.Substring(4);
		}

		// tagContent is passed by ref so the split can advance past what it consumed, and
		// ParseRemaining later receives whatever is left.
		List<string> listItems = Source.SplitArguments(ref tagContent, LayoutUtils.DelimiterPair.Braces);

		if (listItems.Count != 1)
			throw new ParseException3(currentTag + StringDecoder2.GetString(1579452676));

		// This branch opens a nested level and increments the list counter; the other branch
		// lowers the level and writes the current item index instead.
		if (currentTag.StartsWith(StringDecoder2.GetString(1579507675)))
		{
			listItems = Source.SplitArguments(ref tagContent, LayoutUtils.DelimiterPair.Brackets);
			Context.ClearBlocks(true);
			Context.MoveToStart();
			Context.set_ContextLevel(Context.get_ContextLevel() + 1);
			Source.ProcessText(StringDecoder2.GetString(1579453588), string.Empty);
			Source.ProcessText(StringDecoder2.GetString(1579450576), string.Empty);
			Source.ProcessText(StringDecoder2.GetString(1579452706) + NextListOrder().ToString() + StringDecoder2.GetString(1580706615), string.Empty);

			if (listItems.Count > 0)
			{
				Source.ProcessText(StringDecoder2.GetString(1580704169), string.Empty);
				Source.ExpandLines(listItems);
				Source.ProcessText(StringDecoder2.GetString(1580210043), string.Empty);
			}

			Context.set_ContextLevel(Context.get_ContextLevel() - 1);
			Context.set_ContextLevel(Context.get_ContextLevel() + 1);
			Source.ProcessText(StringDecoder2.GetString(1579453991), string.Empty);
		}
		else
		{
			Context.ClearBlocks(true);
			Context.MoveToStart();
			Context.set_ContextLevel(Context.get_ContextLevel() - 1);
			Source.ProcessText(StringDecoder2.GetString(1579452723) + Context.GetItemIndex().ToString() + StringDecoder2.GetString(1579452864), string.Empty);
		}

		ParseRemaining(tagContent.TrimStart());
		return null;
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if a prefix is already registered, whether by this
	/// parser or by another one.
	/// </summary>
	internal override void RegisterTags(System.Collections.Generic.Dictionary<string, LocalizedParser> tagHandlers)
	{
		foreach (string tag in Prefixes)
		{
			tagHandlers.Add(tag, this);
		}
	}

	/// <summary>
	/// Reads the stored counter and adds 1, then writes the new value back; a stored "3" yields and
	/// stores 4, and a missing or non-numeric value makes any parse exception restart the count at
	/// 1.
	/// </summary>
	private int NextListOrder()
	{
		int order = 1;
		try
		{
			order = Int32.Parse(Context.get_Counters().GetValue(StringDecoder2.GetString(1579505377))) + 1;
		}
		catch (Exception)
		{
			order = 1;
		}

		Context.get_Counters().SetValue(StringDecoder2.GetString(1579505377), order);
		return order;
	}
}
