/*
 * Models a heading structure element whose type name is the standard H tag followed by its level,
 * so level 2 gives H2. SetText stores the marked-content reference returned by the helper and
 * passes the level to its TocHeadingElement node. The AddEntryToTocPage overloads then use that
 * stored reference to attach the heading to a table-of-contents page through a TocLinkStructure.
 */
using System;

namespace DraneZo.LogicalStructure;

public sealed class HeaderElement : BLSTextElement
{
	/// <summary>
	/// Set only by SetText; while it is null, both AddEntryToTocPage overloads validate their
	/// arguments and then attach nothing.
	/// </summary>
	private MCRElement mcrElem;

	internal int HeaderLevel;

	internal HeaderElement(TaggedPdfBuilder parent, int level, IStreamObject streamObject)
		: base(parent, StructureTypeStandard.H.ToString() + level, streamObject)
	{
		HeaderLevel = level;
	}

	public override void SetText(string text)
	{
		mcrElem = LogicalStructureHelpers.SetMcrAltLabel(this, text);
		(mcrElem.StructureNode as TocHeadingElement).SetHeadingLevel(HeaderLevel);
	}

	public void AddEntryToTocPage(Page tocPage, TOCIElement tocEntry)
	{
		if (tocPage == null)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1580928586), StringDecoder2.GetString(1580928620)));
		}
		// Pages whose TocInfo is unset are rejected, even when the page itself is non-null.
		if (tocPage.TocInfo == null)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1580928586), StringDecoder2.GetString(1580928610)));
		}
		if (tocEntry == null)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1580928586), StringDecoder2.GetString(1580928520)));
		}
		if (mcrElem != null)
		{
			(mcrElem.StructureNode as TocHeadingElement).Attach(tocPage, new TocLinkStructure(tocEntry));
		}
	}

	/// <summary>
	/// Same checks and attach as the TOCIElement overload; only the entry type wrapped in
	/// TocLinkStructure differs.
	/// </summary>
	public void AddEntryToTocPage(Page tocPage, ListLIElement tocEntry)
	{
		if (tocPage == null)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1580928586), StringDecoder2.GetString(1580928620)));
		}
		if (tocPage.TocInfo == null)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1580928586), StringDecoder2.GetString(1580928610)));
		}
		if (tocEntry == null)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1580928586), StringDecoder2.GetString(1580928520)));
		}
		if (mcrElem != null)
		{
			(mcrElem.StructureNode as TocHeadingElement).Attach(tocPage, new TocLinkStructure(tocEntry));
		}
	}
}
