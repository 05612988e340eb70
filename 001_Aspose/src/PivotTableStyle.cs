/*
 * Defines a pivot table style by overriding a builder's per-element methods. Most of them create a
 * new Style on Worksheets and apply black settings through chyq, using one of two StringTable
 * keys, bold fonts, or a white font on a solid black fill. HasRowFieldSubtotals from the base
 * decides whether the row-subheading elements get settings, and whether some of them are built at
 * all. The Apply methods pair StyleKind values with styles from private factory methods and pass
 * the pairs to SetElementStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
using System.Drawing;

internal sealed class PivotTableStyle : PivotTableStyleBuilder
{
	internal PivotTableStyle(WorksheetCollection worksheets, PivotTable pivotTable)
		: base(worksheets, pivotTable)
	{
		HeaderRowFirst = true;
		// HeaderRowFirst is set before CreateTableStyle is called with a name looked up from
		// StringTable.
		CreateTableStyle(StringTable.xjd(-301173751));
	}

	/// <summary>
	/// Calls chyq with indices 3, 4, 5 and 0, all with the first key and black. The three subtotal
	/// column styles below repeat this exactly.
	/// </summary>
	public override Style WholeTableStyle()
	{
		Style style = new Style(Worksheets);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override Style HeaderRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// Same four indices as the whole-table style, but indices 3 and 5 use the second key while 4
	/// and 0 keep the first.
	/// </summary>
	public override Style FirstHeaderCellStyle()
	{
		Style style = new Style(Worksheets);
		style.chyq(3, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// Uses only the second key, at indices 3, 4 and 8, with no calls for indices 5 and 0.
	/// </summary>
	public override Style BlankRowStyle()
	{
		Style style = new Style(Worksheets);
		style.chyq(3, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(8, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override Style FirstSubtotalColumnStyle()
	{
		Style style = new Style(Worksheets);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override Style SecondSubtotalColumnStyle()
	{
		Style style = new Style(Worksheets);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override Style ThirdSubtotalColumnStyle()
	{
		Style style = new Style(Worksheets);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override Style SecondColumnSubheadingStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override Style ThirdColumnSubheadingStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// This combines a white bold font on a solid black fill with the second key at indices 3, 4
	/// and 8 and the first key at indices 5 and 0.
	/// </summary>
	public override Style FirstSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.Color = Color.White;
		style.Font.IsBold = true;
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = Color.Black;
		style.chyq(3, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(8, StringTable.xjd(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// Only indices 5 and 0 are set here, and the third subtotal row below differs only by dropping
	/// the bold font.
	/// </summary>
	public override Style SecondSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override Style ThirdSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// The bold font is always applied, and indices 4 and 5 are added only when row fields have
	/// subtotals.
	/// </summary>
	public override Style SecondRowSubheadingStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		if (HasRowFieldSubtotals)
		{
			style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		}
		return style;
	}

	public override Style ThirdRowSubheadingStyle()
	{
		// Without row field subtotals, callers get null instead of an empty Style.
		if (!HasRowFieldSubtotals)
		{
			return null;
		}
		Style style = new Style(Worksheets);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// This matches the whole-table calls plus a bold font.
	/// </summary>
	public override Style GrandTotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// Only FirstHeaderCell gets a style. Any other kind returns null, though the only caller
	/// passes FirstHeaderCell.
	/// </summary>
	private Style CreateFirstColumnCellStyle(StyleKind kind)
	{
		Style style = null;
		if (kind == StyleKind.FirstHeaderCell)
		{
			// The helper's border style is the starting point, and index 8 and left alignment are
			// added to it.
			style = PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.xjd(-301361009));
			style.chyq(8, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.HorizontalAlignment = TextAlignmentType.Left;
		}
		return style;
	}

	public override void ApplyFirstColumnStyle()
	{
		SetElementStyle(TableStyleElementType.FirstColumn, new CellStylePair[] { new CellStylePair(StyleKind.FirstHeaderCell, CreateFirstColumnCellStyle(StyleKind.FirstHeaderCell)) });
	}

	/// <summary>
	/// ColumnSubheading1 gets a white bold font on black fill with index 0 only. Every other kind
	/// gets the four standard chyq calls.
	/// </summary>
	private Style CreateFirstColumnSubheadingCellStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if (kind == StyleKind.ColumnSubheading1)
		{
			style.Font.Color = Color.White;
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		}
		else
		{
			style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		}
		return style;
	}
	
	public override void ApplyFirstColumnSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ColumnSubheading1, CreateFirstColumnSubheadingCellStyle(StyleKind.ColumnSubheading1)), new CellStylePair(StyleKind.RowSubheading1, CreateFirstColumnSubheadingCellStyle(StyleKind.RowSubheading1)) });
	}

	public override void ApplyFirstSubtotalColumnStyle()
	{
		SetElementStyle(TableStyleElementType.FirstSubtotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.ColumnSubheading1, CreateFirstSubtotalColumnCellStyle(StyleKind.ColumnSubheading1)), new CellStylePair(StyleKind.RowSubheading1, CreateFirstSubtotalColumnCellStyle(StyleKind.RowSubheading1)) });
	}

	public override void ApplyLastColumnSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ColumnSubheading1, CreateLastColumnSubheadingCellStyle(StyleKind.ColumnSubheading1)), new CellStylePair(StyleKind.RowSubheading1, CreateLastColumnSubheadingCellStyle(StyleKind.RowSubheading1)) });
	}
	
	public override void ApplyGrandTotalColumnStyle()
	{
		SetElementStyle(TableStyleElementType.GrandTotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.ColumnSubheading1, CreateGrandTotalColumnCellStyle(StyleKind.ColumnSubheading1)), new CellStylePair(StyleKind.WholeTable, CreateGrandTotalColumnCellStyle(StyleKind.WholeTable)) });
	}

	public override void ApplyFirstRowSubheadingStyle()
	{
		// Without row field subtotals, the second and third entries of the array are null, so
		// SetElementStyle receives only the column pair with a value.
		SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ColumnSubheading1, CreateFirstRowSubheadingCellStyle(StyleKind.ColumnSubheading1)), HasRowFieldSubtotals ? new CellStylePair(StyleKind.RowSubheading1, CreateFirstRowSubheadingCellStyle(StyleKind.RowSubheading1)) : null, HasRowFieldSubtotals ? new CellStylePair(StyleKind.WholeTable, CreateFirstRowSubheadingCellStyle(StyleKind.WholeTable)) : null });
	}

	/// <summary>
	/// ColumnSubheading1 gets a default Style with no settings. All other kinds get the four
	/// standard calls.
	/// </summary>
	private Style CreateFirstSubtotalColumnCellStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if (kind != StyleKind.ColumnSubheading1)
		{
			style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		}
		return style;
	}

	/// <summary>
	/// RowSubheading1 is centered. Every other kind gets a 10-point bold font instead.
	/// </summary>
	private Style CreateLastColumnSubheadingCellStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if (kind == StyleKind.RowSubheading1)
		{
			style.HorizontalAlignment = TextAlignmentType.Center;
		}
		else
		{
			style.Font.Size = 10;
			style.Font.IsBold = true;
		}
		return style;
	}

	/// <summary>
	/// Every kind is centered and gets the four standard calls. ColumnSubheading1 also gets a white
	/// bold font on a solid black fill.
	/// </summary>
	private Style CreateGrandTotalColumnCellStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		style.HorizontalAlignment = TextAlignmentType.Center;
		if (kind == StyleKind.ColumnSubheading1)
		{
			style.Font.Color = Color.White;
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
		}
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	/// <summary>
	/// Any kind not listed in the switch returns null.
	/// </summary>
	private Style CreateFirstRowSubheadingCellStyle(StyleKind kind)
	{
		switch (kind)
		{
		case StyleKind.ColumnSubheading1:
		{
			Style style = new Style(Worksheets);
			style.Font.Color = Color.White;
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			// Index 4 is added to the white-on-black column subheading only when row fields have
			// subtotals.
			if (HasRowFieldSubtotals)
			{
				style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			return style;
		}
		case StyleKind.RowSubheading1:
			return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.xjd(-301361009));
		case StyleKind.WholeTable:
			// WholeTable gets a style with only index 4 set, and only when there are row field
			// subtotals. Otherwise it breaks out of the switch and returns null.
			if (HasRowFieldSubtotals)
			{
				Style borderStyle = new Style(Worksheets);
				borderStyle.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
				return borderStyle;
			}
			break;
		}
		return null;
	}
}
