/*
 * Builds one named pivot table style whose Style objects are all tied to the same
 * WorksheetCollection; the constructor registers the name through CreateTableStyle. The row
 * overrides each return a new Style, while the Apply overrides pair per-area styles with a
 * StyleKind and pass them to SetElementStyle for one table element. The colors used are RGB
 * (102,102,153) for header and grand total fills and some fonts, (51,51,153) for other fonts and
 * the chyq calls, and (204,204,255) for subtotal fills.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;

internal sealed class PivotTableStyle7 : PivotTableStyleBuilder
{
	internal PivotTableStyle7(WorksheetCollection worksheets, PivotTable pivotTable)
		: base(worksheets, pivotTable)
	{
		CreateTableStyle(StringTable.xjd(-301173607));
	}

	public Style CreateAlignedStyle(StyleKind styleKind)
	{
		Style style = new Style(Worksheets);
		// Only three areas get an alignment: SubtotalOrTotalColumnArea and RowLabelArea go left
		// and DataArea goes right. Any other kind gets a Style with nothing set here.
		switch (styleKind)
		{
		case StyleKind.SubtotalOrTotalColumnArea:
			style.HorizontalAlignment = TextAlignmentType.Left;
			break;
		case StyleKind.RowLabelArea:
			style.HorizontalAlignment = TextAlignmentType.Left;
			break;
		case StyleKind.DataArea:
			style.HorizontalAlignment = TextAlignmentType.Right;
			break;
		}
		return style;
	}

	public override void ApplyWholeTableStyle()
	{
		SetElementStyle(TableStyleElementType.WholeTable, new CellStylePair[3]
		{
			new CellStylePair(StyleKind.SubtotalOrTotalColumnArea, CreateAlignedStyle(StyleKind.SubtotalOrTotalColumnArea)),
			new CellStylePair(StyleKind.RowLabelArea, CreateAlignedStyle(StyleKind.RowLabelArea)),
			new CellStylePair(StyleKind.DataArea, CreateAlignedStyle(StyleKind.DataArea))
		});
	}

	public override Style HeaderRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.Font.Color = Color.White;
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = Color.FromArgb(102, 102, 153);
		return style;
	}

	/// <summary>
	/// The bold 12 point font and solid (204,204,255) fill here match what CreateSubheadingStyle
	/// gives SubtotalOrTotalColumnArea.
	/// </summary>
	public override Style FirstSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Size = 12;
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = Color.FromArgb(204, 204, 255);
		return style;
	}

	public override Style SecondSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		// Color.FromArgb with three components sets alpha to 255, so ToArgb gives 0xFF333399,
		// which is -13421671 as a signed int.
		style.chyq(0, StringTable.xjd(-301360931), ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0d);
		return style;
	}

	public override Style ThirdSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Color = Color.FromArgb(51, 51, 153);
		// Calls chyq with indexes 5 and 0 and the same color; the index 0 call matches the one in
		// SecondSubtotalRowStyle.
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0d);
		style.chyq(0, StringTable.xjd(-301360931), ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0d);
		return style;
	}

	public Style CreateSubheadingStyle(StyleKind styleKind)
	{
		Style style = new Style(Worksheets);
		// Only SubtotalOrTotalColumnArea is formatted; every other kind gets a Style with nothing
		// set.
		if (styleKind == StyleKind.SubtotalOrTotalColumnArea)
		{
			style.Font.IsBold = true;
			style.Font.Size = 12;
			style.HorizontalAlignment = TextAlignmentType.Left;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(204, 204, 255);
		}
		return style;
	}

	public override void ApplyFirstRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[1]
		{
			new CellStylePair(StyleKind.SubtotalOrTotalColumnArea, CreateSubheadingStyle(StyleKind.SubtotalOrTotalColumnArea))
		});
	}

	public Style CreateSecondSubheadingStyle(StyleKind styleKind)
	{
		Style style = new Style(Worksheets);
		// As in CreateSubheadingStyle, only SubtotalOrTotalColumnArea is formatted; here it gets a
		// bold font and two chyq calls, with indexes 7 and 0, in (102,102,153).
		if (styleKind == StyleKind.SubtotalOrTotalColumnArea)
		{
			style.Font.IsBold = true;
			style.chyq(7, StringTable.xjd(-301360931), ColorType.RGB, Color.FromArgb(102, 102, 153).ToArgb(), 0d);
			style.chyq(0, StringTable.xjd(-301360931), ColorType.RGB, Color.FromArgb(102, 102, 153).ToArgb(), 0d);
		}
		return style;
	}

	public override void ApplySecondRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.SecondRowSubheading, new CellStylePair[1]
		{
			new CellStylePair(StyleKind.SubtotalOrTotalColumnArea, CreateSecondSubheadingStyle(StyleKind.SubtotalOrTotalColumnArea))
		});
	}

	/// <summary>
	/// styleKind is never read, so every kind gets the same bold (51,51,153) font that
	/// CreateBoldBlueStyle also builds.
	/// </summary>
	public Style CreateThirdSubheadingStyle(StyleKind styleKind)
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Color = Color.FromArgb(51, 51, 153);
		return style;
	}

	public override void ApplyThirdRowSubheadingStyle()
	{
		// One Style instance is shared by all three pairs, so a change made through one area's
		// style shows in the other two.
		Style style = CreateThirdSubheadingStyle(StyleKind.Default);
		SetElementStyle(TableStyleElementType.ThirdRowSubheading, new CellStylePair[3]
		{
			new CellStylePair(StyleKind.SubtotalOrTotalColumnArea, style),
			new CellStylePair(StyleKind.ColumnHeader, style),
			new CellStylePair(StyleKind.RowHeader, style)
		});
	}

	public Style CreateLastSubheadingStyle(StyleKind styleKind)
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Color = Color.FromArgb(102, 102, 153);
		return style;
	}

	public override void ApplyLastRowSubheadingStyle()
	{
		// Default and RowHeader share this one instance, which has the same settings as
		// CreateBoldPurpleStyle.
		Style style = CreateLastSubheadingStyle(StyleKind.Default);
		SetElementStyle(TableStyleElementType.LastRowSubheading, new CellStylePair[2]
		{
			new CellStylePair(StyleKind.Default, style),
			new CellStylePair(StyleKind.RowHeader, style)
		});
	}

	/// <summary>
	/// Has the same settings as HeaderRowStyle, so a change to one row's look must be made in both
	/// to keep them matched.
	/// </summary>
	public override Style GrandTotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.Font.Color = Color.White;
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = Color.FromArgb(102, 102, 153);
		return style;
	}

	internal static Style CreateBoldBlueStyle(WorksheetCollection worksheets)
	{
		Style style = new Style(worksheets);
		style.Font.IsBold = true;
		style.Font.Color = Color.FromArgb(51, 51, 153);
		return style;
	}

	/// <summary>
	/// Has the same settings as CreateBoldPurpleStyle, plus left alignment.
	/// </summary>
	internal static Style CreateLeftBoldStyle(WorksheetCollection worksheets)
	{
		Style style = new Style(worksheets);
		style.Font.IsBold = true;
		style.Font.Color = Color.FromArgb(102, 102, 153);
		style.HorizontalAlignment = TextAlignmentType.Left;
		return style;
	}

	internal static Style CreateBoldPurpleStyle(WorksheetCollection worksheets)
	{
		Style style = new Style(worksheets);
		style.Font.IsBold = true;
		style.Font.Color = Color.FromArgb(102, 102, 153);
		return style;
	}
}
