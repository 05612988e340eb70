/*
 * Parser for a list-item command. It closes any open paragraph, then adds vertical space set by
 * list depth and by whether the mode's counter is zero. It then starts an item in the enumerate,
 * itemize or description mode. When bracketed arguments are present, or the mode is description,
 * they are parsed in bold to form the item label; the rest of the line is parsed as ordinary text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
internal sealed class ListHandler2 : LocalizedParser
{
	private static float[] TopSpacings;

	private static float[] ItemSpacings;

	public override bool CanParse(string str) => str.StartsWith(StringDecoder2.GetString(1579450922));

	public override ParseResult Parse(string text) {
		ParseResult result;
		// The first five characters are skipped; ReadArguments takes str by ref and leaves only
		// the text after the bracketed arguments in it.
		string str = text.Substring(5);
		List<string> list = Source.ReadArguments(ref str, LayoutUtils.DelimiterPair.Brackets);
		if (!Context.GetParagraph().IsEmpty())
		{
			Context.FlushParagraph(true);
		}
		TextMode textMode = Context.GetTextMode();
		if (textMode == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579450942));
		}
		float pendingSpace = Context.GetPendingSpace();
		// Spacing tables are indexed by depth minus one, so a top-level list reads index 0.
		float itemSpace = LayoutUtils.ReadSample(ListHandler2.ItemSpacings, Context.GetListDepth() - 1);
		// Both branches end with the item spacing added. With a nonzero counter the total equals
		// the TopSpacings value. Otherwise the pending space (float.MinValue counts as 0) minus
		// item space, floored at 0, goes first: pending 10 and item 4 give 6 + 4 = 10, while
		// pending 2 gives 0 + 4 = 4.
		if (textMode.GetCounter() != 0)
		{
			Context.AddVerticalSpace(LayoutUtils.ReadSample(ListHandler2.TopSpacings, Context.GetListDepth() - 1) - itemSpace);
			Context.AddVerticalSpace(itemSpace);
		}
		else
		{
			Context.AddVerticalSpace(Math.Max((pendingSpace.Equals(float.MinValue) ? 0f : pendingSpace) - itemSpace, 0f));
			Context.AddVerticalSpace(itemSpace);
		}
		TextMode.TextModeKind kind = Context.GetTextModeKind();
		switch (kind)
		{
		case TextMode.TextModeKind.ENUMERATE:
		case TextMode.TextModeKind.ITEMIZE:
		case TextMode.TextModeKind.DESCRIPTION:
			result = null;
			if (list.Count > 0 || kind == TextMode.TextModeKind.DESCRIPTION)
			{
				list.Add(StringDecoder2.GetString(1579451115));
				Context.StartItem(null);
				FontStyle enhances = Context.GetFontStyle();
				FontStyle fontStyle = Context.GetDefaultFontStyle();
				// Bold is set only while the label arguments are parsed, and the saved styles are
				// restored afterwards, so only the label text is bold.
				Context.SetFontStyle(FontStyle.Bold, true);
				Context.SetDefaultFontStyle(FontStyle.Bold);
				Source.ParseArguments(list);
				Context.SetFontStyle(enhances, true);
				Context.SetDefaultFontStyle(fontStyle);
				if (!Context.GetParagraph().IsEmpty())
				{
					// Whatever the label parsing put in the paragraph becomes the item's content.
					result = Context.StartItem(Context.GetParagraph().TakeContent());
				}
			}
			else
			{
				result = Context.StartItem(null);
			}
			if (result != null)
			{
				List<ParseResult> list2 = LayoutUtils.WrapInList(result);
				Context.GetParagraph().SetActive(false);
				// After a label the list is never empty, so AddItems runs only for items started
				// without a label.
				if (list.Count == 0)
				{
					Context.AddItems(list2);
					if (list2.Count > 0)
					{
						return ShapeOps.WrapSingle(result);
					}
				}
			}
			this.ParseText(LayoutUtils.TrimAfterMarker(str));
			return null;
		default:
			// Any other text mode is an error.
			throw new ArgumentException(StringDecoder2.GetString(1579503673) + kind.ToString() + StringDecoder2.GetString(1579503834));
		}
	}
	internal override void Register(Dictionary<string, LocalizedParser> parsers)
	{
		parsers.Add(StringDecoder2.GetString(1579450922), this);
	}
}
