/*
 * Holds a title, subtitle and footnote as plain mutable strings and exposes them through
 * IBlockSource. The title and subtitle become two attribute entries, and the footnote becomes a
 * single child block. The setters store values exactly as given, so a null passes straight into
 * the built items.
 */
using System.Collections.Generic;

internal sealed class DocumentInfo2 : IBlockSource
{
	private string title;

	private string subtitle;

	private string footnote;

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public string GetSubtitle()
	{
		return subtitle;
	}

	public void SetSubtitle(string value)
	{
		subtitle = value;
	}

	public string GetFootnote()
	{
		return footnote;
	}

	public void SetFootnote(string value)
	{
		footnote = value;
	}

	public AttributeItem[] GetSlots()
	{
		List<AttributeItem> list = new List<AttributeItem>();
		list.Add(new AttributeItem(StringTable.bjbg(391521014), title));
		// The subtitle uses the four-argument AttributeItem constructor, with empty strings in the
		// first and last positions, unlike the two-argument form used for the title.
		list.Add(new AttributeItem(string.Empty, StringTable.bjbg(391542650), subtitle, string.Empty));
		return list.ToArray();
	}

	public ChildItem[] GetBlocks()
	{
		// Always returns exactly one block, even when no footnote was ever set.
		return new ChildItem[1]
		{
			new ChildItem(string.Empty, footnote)
		};
	}
}
