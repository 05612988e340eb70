/*
 * Builds the element styles for one pivot table style, whose table style is created in the
 * constructor. Header and first subtotal rows use white bold text on a solid fill. The third
 * subtotal rows and the third and last subheadings use grey bold text. The subtotal and grand
 * total rows also get black RGB entries through chyq. Each Create method takes a StyleKind and
 * returns a default Style for any kind it does not handle.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
using System.Drawing;

internal sealed class PivotTableStyle2 : PivotTableStyleBuilder
{
	internal PivotTableStyle2(WorksheetCollection c, PivotTable e) : base(c, e)
	{
		CreateTableStyle(StringTable.xjd(-301173703));
	}

	/// <summary>
	/// Kind 51 is left-aligned and kind 53 is right-aligned. Any other kind keeps the default
	/// alignment.
	/// </summary>
	public Style CreateAlignedStyle(StyleKind c)
	{
		Style style = new Style(Worksheets);
		switch (c)
		{
			case (StyleKind)51:
				{
					style.HorizontalAlignment = TextAlignmentType.Left;
					break;
				}
			case (StyleKind)53:
				{
					style.HorizontalAlignment = TextAlignmentType.Right;
					break;
				}
		}
		return style;
	}

	public override void ApplyWholeTableStyle()
	{
		// The whole-table element gets one entry per alignment kind, so both alignments are
		// registered together.
		SetElementStyle(TableStyleElementType.WholeTable, new CellStylePair[] { new CellStylePair((StyleKind)51, CreateAlignedStyle((StyleKind)51)), new CellStylePair((StyleKind)53, CreateAlignedStyle((StyleKind)53)) });
	}

	public override Style HeaderRowStyle()
	{
		Style style = new Style(Worksheets)
		{
			Font = { IsBold = true, Color = Color.White },
			Pattern = BackgroundType.Solid,
			ForegroundColor = Color.FromArgb(51, 51, 51)
		};
		return style;
	}

	public override Style FirstSubtotalRowStyle()
	{
		Style style = new Style(Worksheets)
		{
			Font = { IsBold = true, Color = Color.White },
			Pattern = BackgroundType.Solid,
			ForegroundColor = Color.FromArgb(102, 102, 153)
		};
		return style;
	}

	public override Style SecondSubtotalRowStyle()
	{
		Style style = new Style(Worksheets)
		{
			Font = { IsBold = true }
		};
		// chyq is called for slots 5 and 0 with the same StringTable value and black as RGB.
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
		return style;
	}

	public override Style ThirdSubtotalRowStyle()
	{
		Style style = new Style(Worksheets)
		{
			Font = { IsBold = true, Color = Color.FromArgb(128, 128, 128) }
		};
		style.chyq(5, StringTable.xjd(-301360926), ColorType.RGB, Color.Black.ToArgb(), 0);
		style.chyq(0, StringTable.xjd(-301360926), ColorType.RGB, Color.Black.ToArgb(), 0);
		return style;
	}

	public Style CreateFirstSubheadingStyle(StyleKind c)
	{
		Style style = new Style(Worksheets);
		// Only kind 30 gets the bold white text, the left alignment and the (102, 102, 153) fill.
		// Other kinds stay default.
		if (c == (StyleKind)30)
		{
			style.Font.IsBold = true;
			style.Font.Color = Color.White;
			style.HorizontalAlignment = TextAlignmentType.Left;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(102, 102, 153);
		}
		return style;
	}

	public override void ApplyFirstRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)30, CreateFirstSubheadingStyle((StyleKind)30)) });
	}

	public Style CreateSecondSubheadingStyle(StyleKind c)
	{
		Style style = new Style(Worksheets);
		// Only kind 30 becomes bold.
		if (c == (StyleKind)30)
		{
			style.Font.IsBold = true;
		}
		return style;
	}

	public override void ApplySecondRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.SecondRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)15, CreateSecondSubheadingStyle((StyleKind)15)) });
	}

	public Style CreateThirdSubheadingStyle(StyleKind c)
	{
		Style style = new Style(Worksheets)
		{
			Font = { IsBold = true, Color = Color.FromArgb(128, 128, 128) }
		};
		return style;
	}

	public override void ApplyThirdRowSubheadingStyle()
	{
		// Kinds 30 and 12 receive identical grey bold styles, because CreateThirdSubheadingStyle
		// ignores its argument.
		SetElementStyle(TableStyleElementType.ThirdRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)30, CreateThirdSubheadingStyle((StyleKind)30)), new CellStylePair((StyleKind)12, CreateThirdSubheadingStyle((StyleKind)12)) });
	}

	public Style CreateLastSubheadingStyle(StyleKind c)
	{
		Style style = new Style(Worksheets)
		{
			Font = { IsBold = true, Color = Color.FromArgb(128, 128, 128) }
		};
		return style;
	}

	public override void ApplyLastRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.LastRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)15, CreateLastSubheadingStyle((StyleKind)15)) });
	}

	public override Style GrandTotalRowStyle()
	{
		Style style = new Style(Worksheets)
		{
			Font = { IsBold = true }
		};
		// Slot 5 takes the value used by the third subtotal row, and slot 0 takes the value used
		// by the second subtotal row.
		style.chyq(5, StringTable.xjd(-301360926), ColorType.RGB, Color.Black.ToArgb(), 0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
		return style;
	}
}
