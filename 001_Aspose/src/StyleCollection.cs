/*
 * Keeps the Style list of one WorksheetCollection. FindOrAddStyle reuses an equal style, comparing
 * chyb, chyo, chyz, the font fields and four borders, but only for styles bound to the same
 * Worksheets; otherwise it appends a copy and returns the new index. AddStyle appends without
 * searching, and FindStyleByName returns the first exact name match or null.
 */
using Aspose.Cells;
using System.Diagnostics;

internal sealed class StyleCollection : CollectionBase<Style>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal WorksheetCollection Worksheets;

	internal StyleCollection(WorksheetCollection worksheets)
	{
		this.Worksheets = worksheets;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public Style this[int index]
	{
		get
		{
			return base.InnerList[index];
		}

		set
		{
			base.InnerList[index] = value;
		}
	}

	internal int FindOrAddStyle(Style style)
	{
		// A style bound to another WorksheetCollection is never matched, even when equal, so every
		// call with one adds a new entry.
		if (object.ReferenceEquals(style.chyv(), this.Worksheets))
		{
			int count = base.InnerList.Count;
			for (int i = 0; i < count; i++)
			{
				Style style2 = base.InnerList[i];
				if (object.ReferenceEquals(style, style2) || (style.chyb == style2.chyb && style.chyo == style2.chyo && style.chyz(style2) && this.FontsEqual(style.Font, style2.Font) && this.BordersEqual(style, style2)))
				{
					return i;
				}
			}
		}

		Style style3 = new Style(this.Worksheets);
		style3.chyq(style, (CopyOptions)null);
		base.InnerList.Add(style3);
		return base.InnerList.Count - 1;
	}

	private bool BordersEqual(Style style1, Style style2)
	{
		BorderCollection borders = style1.Borders;
		BorderCollection borders2 = style2.Borders;
		// Only the top, bottom, left and right borders are compared, each with cbif.
		if (borders[BorderType.TopBorder].cbif(borders2[BorderType.TopBorder]) && borders[BorderType.BottomBorder].cbif(borders2[BorderType.BottomBorder]) && borders[BorderType.LeftBorder].cbif(borders2[BorderType.LeftBorder]) && borders[BorderType.RightBorder].cbif(borders2[BorderType.RightBorder]))
		{
			return true;
		}

		return false;
	}

	private bool FontsEqual(Font font1, Font font2)
	{
		if (font1.cetw().bfar(font2.cetw()) && font1.cfet() == font2.cfet() && font1.Name == font2.Name && font1.IsBold == font2.IsBold && font1.IsItalic == font2.IsItalic && font1.cfep() == font2.cfep() && font1.cfel() == font2.cfel() && font1.cfer() == font2.cfer() && font1.cfeq() == font2.cfeq() && font1.cfes() == font2.cfes())
		{
			return true;
		}

		return false;
	}

	internal int AddStyle(Style style)
	{
		base.InnerList.Add(style);
		return base.Count - 1;
	}

	internal Style FindStyleByName(string styleName)
	{
		int count = base.Count;
		for (int i = 0; i < count; i++)
		{
			Style style = base.InnerList[i];
			if (style.Name == styleName)
			{
				return style;
			}
		}

		return null;
	}
}
