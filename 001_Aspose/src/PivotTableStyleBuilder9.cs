/*
 * Builds one fixed set of pivot table element styles on top of the PivotTableStyleBuilder base.
 * The constructor creates a named table style. Each Apply override passes SetElementStyle either
 * one Style or an array of CellStylePair entries keyed by StyleKind, using per-kind Create helpers
 * that vary borders, alignment, bold fonts and solid fills. The first-row subheading choice also
 * reads the pivot table's row fields, so its result depends on their count and on outline form.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;

internal sealed class PivotTableStyleBuilder9 : PivotTableStyleBuilder
{
	internal PivotTableStyleBuilder9(WorksheetCollection worksheets, PivotTable pivotTable)
		: base(worksheets, pivotTable)
	{
		// Running this in the constructor creates the table style once per builder, before any
		// Apply override is called.
		CreateTableStyle(StringTable.GetString(-301173527));
	}

	/// <summary>
	/// Integer cells get black borders on sides 3, 5 and 0, and side 0 takes its line style from a
	/// different string-table entry. TextLeft and TextRight only change alignment, and any other
	/// kind gets an unstyled Style.
	/// </summary>
	public Style CreateWholeTableCellStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		switch (kind)
		{
		case StyleKind.Integer:
			style.SetBorder(3, StringTable.GetString(-301360931), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(5, StringTable.GetString(-301360931), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			break;
		case StyleKind.TextLeft:
			style.HorizontalAlignment = TextAlignmentType.Left;
			break;
		case StyleKind.TextRight:
			style.HorizontalAlignment = TextAlignmentType.Right;
			break;
		}
		return style;
	}

	public override void ApplyWholeTableStyle()
	{
		// Each pair's Style comes from the Create call for the same kind, so the three kinds map
		// one-to-one.
		SetElementStyle(TableStyleElementType.WholeTable, new CellStylePair[] { new CellStylePair(StyleKind.Integer, CreateWholeTableCellStyle(StyleKind.Integer)), new CellStylePair(StyleKind.TextLeft, CreateWholeTableCellStyle(StyleKind.TextLeft)), new CellStylePair(StyleKind.TextRight, CreateWholeTableCellStyle(StyleKind.TextRight)) });
	}

	public override Style HeaderRowStyle()
	{
		return new Style(this.Worksheets)
		{
			Font = 
			{
				IsBold = true,
				Size = 11,
				Color = Color.FromArgb(153, 51, 0)
			}
		};
	}

	public override Style FirstSubtotalRowStyle()
	{
		// Gives the same bold white text on a solid RGB(0,0,128) fill as CreateHeaderCellStyle.
		return new Style(this.Worksheets)
		{
			Font = 
			{
				IsBold = true,
				Color = Color.White
			},
			Pattern = BackgroundType.Solid,
			ForegroundColor = Color.FromArgb(0, 0, 128)
		};
	}

	public Style CreateHeaderCellStyle(StyleKind kind)
	{
		return new Style(this.Worksheets)
		{
			Font = 
			{
				IsBold = true,
				Color = Color.White
			},
			Pattern = BackgroundType.Solid,
			ForegroundColor = Color.FromArgb(0, 0, 128)
		};
	}

	/// <summary>
	/// Example: with one row field nothing is applied. With three fields and no outline form, only
	/// the Integer header style is set. With exactly two such fields, Integer and Label pairs are
	/// set. Once there are two or more fields, outline form on the first field takes precedence
	/// over the count.
	/// </summary>
	public override void ApplyFirstRowSubheadingStyle()
	{
		if (this.PivotTable.RowFields.Count <= 1)
		{
			return;
		}
		if (this.PivotTable.RowFields[0].ShowInOutlineForm)
		{
			SetElementStyle(TableStyleElementType.FirstRowSubheading, CreateHeaderCellStyle(StyleKind.Integer));
			return;
		}
		if (this.PivotTable.RowFields.Count == 2)
		{
			SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.Integer, CreateHeaderCellStyle(StyleKind.Integer)), new CellStylePair(StyleKind.Label, CreateHeaderCellStyle(StyleKind.Label)) });
			return;
		}
		SetElementStyle(TableStyleElementType.FirstRowSubheading, CreateHeaderCellStyle(StyleKind.Integer));
	}

	/// <summary>
	/// Every kind is bold with a side-0 border in RGB(153,51,0), and only Label adds white text on
	/// a solid grey fill.
	/// </summary>
	public Style CreateSecondRowSubheadingStyle(StyleKind kind)
	{
		Style style = new Style(this.Worksheets);
		style.Font.IsBold = true;
		if (kind == StyleKind.Label)
		{
			style.Font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(128, 128, 128);
		}
		style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(153, 51, 0).ToArgb(), 0d);
		return style;
	}

	public override void ApplySecondRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.SecondRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ReferingCell, CreateSecondRowSubheadingStyle(StyleKind.ReferingCell)), new CellStylePair(StyleKind.Label, CreateSecondRowSubheadingStyle(StyleKind.Label)) });
	}

	/// <summary>
	/// Null adds a side-0 border in RGB(51,51,153), while other kinds keep only the bold
	/// RGB(0,0,128) font.
	/// </summary>
	public Style CreateThirdRowSubheadingStyle(StyleKind kind)
	{
		Style style = new Style(this.Worksheets);
		style.Font.IsBold = true;
		style.Font.Color = Color.FromArgb(0, 0, 128);
		if (kind == StyleKind.Null)
		{
			style.SetBorder(0, StringTable.GetString(-301360931), ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0d);
		}
		return style;
	}

	public override void ApplyThirdRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.ThirdRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.Null, CreateThirdRowSubheadingStyle(StyleKind.Null)), new CellStylePair(StyleKind.Label, CreateThirdRowSubheadingStyle(StyleKind.Label)) });
	}

	/// <summary>
	/// ReferingCell puts its border on side 3 and every other kind on side 4, both with the same
	/// line style and colour.
	/// </summary>
	public Style CreateLastRowSubheadingStyle(StyleKind kind)
	{
		Style style = new Style(this.Worksheets);
		style.Font.Color = Color.FromArgb(0, 0, 128);
		if (kind == StyleKind.ReferingCell)
		{
			style.SetBorder(3, StringTable.GetString(-301360926), ColorType.RGB, Color.FromArgb(0, 0, 128).ToArgb(), 0d);
		}
		else
		{
			style.SetBorder(4, StringTable.GetString(-301360926), ColorType.RGB, Color.FromArgb(0, 0, 128).ToArgb(), 0d);
		}
		return style;
	}

	public override void ApplyLastRowSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.LastRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ReferingCell, CreateLastRowSubheadingStyle(StyleKind.ReferingCell)), new CellStylePair(StyleKind.Label, CreateLastRowSubheadingStyle(StyleKind.Label)) });
	}

	/// <summary>
	/// Null gets left alignment with a side-3 border, and other kinds get right alignment with a
	/// side-4 border. All kinds then share bold size-11 RGB(0,0,128) text and grey borders on sides
	/// 5 and 0.
	/// </summary>
	public Style CreateGrandTotalRowStyle(StyleKind kind)
	{
		Style style = new Style(this.Worksheets);
		if (kind == StyleKind.Null)
		{
			style.SetBorder(3, StringTable.GetString(-301360931), ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0d);
			style.HorizontalAlignment = TextAlignmentType.Left;
		}
		else
		{
			style.HorizontalAlignment = TextAlignmentType.Right;
			style.SetBorder(4, StringTable.GetString(-301360931), ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0d);
		}
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.Font.Color = Color.FromArgb(0, 0, 128);
		style.SetBorder(5, StringTable.GetString(-301360931), ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0d);
		style.SetBorder(0, StringTable.GetString(-301360931), ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0d);
		return style;
	}

	public override void ApplyGrandTotalRowStyle()
	{
		// The Integer and Null pairs differ in alignment and in which side, 4 or 3, carries the
		// extra border.
		SetElementStyle(TableStyleElementType.GrandTotalRow, new CellStylePair[] { new CellStylePair(StyleKind.Integer, CreateGrandTotalRowStyle(StyleKind.Integer)), new CellStylePair(StyleKind.Null, CreateGrandTotalRowStyle(StyleKind.Null)) });
	}

	public Style CreateLastColumnStyle(StyleKind kind)
	{
		return new Style(this.Worksheets)
		{
			HorizontalAlignment = TextAlignmentType.Right
		};
	}

	public override void ApplyLastColumnSubheadingStyle()
	{
		// Sets a single TextLeftBold pair whose style is right-aligned.
		SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.TextLeftBold, CreateLastColumnStyle(StyleKind.TextLeftBold)) });
	}
}
