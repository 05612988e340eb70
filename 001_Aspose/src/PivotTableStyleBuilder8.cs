/*
 * Builds a pivot table style with black borders. It makes one Aspose.Cells.Style per table element
 * and, where an element separates cell kinds, one per StyleKind, then registers them through
 * SetElementStyle. The constructor sets HeaderRowFirst and creates the table style named from
 * StringTable. BuildTableStyle then applies the elements in a fixed sequence and returns
 * TableStyle. Each border is drawn in RGB black with one of four StringTable strings, and several
 * factories ignore their StyleKind argument. Which subheading elements are added depends on the
 * pivot table's row and column field counts.
 */
using System;

internal sealed class PivotTableStyleBuilder8 : PivotTableStyleBuilder
{
	internal PivotTableStyleBuilder8(Aspose.Cells.WorksheetCollection c, Aspose.Cells.Pivot.PivotTable e)
		: base(c, e)
	{
		HeaderRowFirst = true;
		this.CreateTableStyle(StringTable.GetString(-301173693));
	}

	/// <summary>
	/// Kind 51 gets a fresh style with only border 4. Any other kind, including the 50 used by
	/// ApplyWholeTableStyle, gets PivotFormatHelper's black-border style built with the same
	/// string.
	/// </summary>
	public Aspose.Cells.Style CreateBorderedStyle(StyleKind c)
	{
		if (c == (StyleKind)51)
		{
			Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			return style;
		}
		return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
	}

	public override void ApplyWholeTableStyle()
	{
		// Registers two whole-table entries: kind 50 receives the helper style and kind 51 the
		// single-border style, as chosen in CreateBorderedStyle.
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, new CellStylePair[] { new CellStylePair((StyleKind)50, CreateBorderedStyle((StyleKind)50)), new CellStylePair((StyleKind)51, CreateBorderedStyle((StyleKind)51)) });
	}

	/// <summary>
	/// Header row cells are bold and centered with no border, whereas FirstHeaderCellStyle adds
	/// border 3 to the same settings.
	/// </summary>
	public override Aspose.Cells.Style HeaderRowStyle()
	{
		return new Aspose.Cells.Style(Worksheets)
		{
			Font = 
			{
				IsBold = true
			},
			HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center
		};
	}

	/// <summary>
	/// Only kind 17 is passed in, by ApplyFirstColumnStyle; for it the style is bold with black
	/// borders at indexes 5, 3, 8, 4 and 0.
	/// </summary>
	private Aspose.Cells.Style CreateFirstColumnStyle(StyleKind c)
	{
		Aspose.Cells.Style style = null;
		if (c == (StyleKind)17)
		{
			style = new Aspose.Cells.Style(Worksheets);
			style.Font.IsBold = true;
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		else
		{
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	public override Aspose.Cells.Style FirstHeaderCellStyle()
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets)
		{
			Font = 
			{
				IsBold = true
			},
			HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center
		};
		style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		return style;
	}

	/// <summary>
	/// The StyleKind argument is ignored, so every blank-row style has just border 8.
	/// </summary>
	public Aspose.Cells.Style CreateBlankRowStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		style.SetBorder(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		return style;
	}

	/// <summary>
	/// Blank rows register a single entry, for kind 10.
	/// </summary>
	public override void ApplyBlankRowStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.BlankRow, new CellStylePair[] { new CellStylePair((StyleKind)10, CreateBlankRowStyle((StyleKind)10)) });
	}

	/// <summary>
	/// The argument is ignored. Both kinds used by ApplyFirstColumnSubheadingStyle get white text
	/// on a solid RGB 51,51,51 fill with no borders.
	/// </summary>
	public Aspose.Cells.Style CreateSubheadingStyle(StyleKind c)
	{
		return new Aspose.Cells.Style(Worksheets)
		{
			Font = 
			{
				Color = System.Drawing.Color.White
			},
			Pattern = Aspose.Cells.BackgroundType.Solid,
			ForegroundColor = System.Drawing.Color.FromArgb(51, 51, 51)
		};
	}

	/// <summary>
	/// All three subtotal column overrides return the result of the same PivotFormatHelper call
	/// with the same string, so the three levels look alike.
	/// </summary>
	public override Aspose.Cells.Style FirstSubtotalColumnStyle()
	{
		return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
	}

	public override Aspose.Cells.Style SecondSubtotalColumnStyle()
	{
		return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
	}

	public override Aspose.Cells.Style ThirdSubtotalColumnStyle()
	{
		return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
	}

	public override void ApplyFirstColumnSubheadingStyle()
	{
		// With zero or one column field, the element is left unstyled. With two or more, kinds 0
		// and 10 are registered with an extra argument of 2, then the helper's black-border style
		// is set on the same element.
		if (PivotTable.ColumnFields.Count <= 1)
		{
			return;
		}
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, CreateSubheadingStyle((StyleKind)0)), new CellStylePair((StyleKind)10, CreateSubheadingStyle((StyleKind)10)) }, 2);
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009)));
	}

	/// <summary>
	/// Both kinds get borders 3 and 8 with a string used nowhere else in this class. Kind 0 is also
	/// bold and centered, while kind 10 keeps plain text.
	/// </summary>
	public Aspose.Cells.Style CreateSecondColumnStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		style.SetBorder(3, StringTable.GetString(-301360931), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		style.SetBorder(8, StringTable.GetString(-301360931), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		if ((int)c == 0)
		{
			style.Font.IsBold = true;
			style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
		}
		return style;
	}

	public override void ApplySecondColumnSubheadingStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, CreateSecondColumnStyle((StyleKind)0)), new CellStylePair((StyleKind)10, CreateSecondColumnStyle((StyleKind)10)) });
	}

	/// <summary>
	/// Bold and centered with borders 3, 4, 5 and 0. This matches the kind 0 case of
	/// CreateLastColumnSubheadingStyle except for that case's 10-point font size.
	/// </summary>
	public override Aspose.Cells.Style ThirdColumnSubheadingStyle()
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets)
		{
			Font = 
			{
				IsBold = true
			},
			HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center
		};
		style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		return style;
	}

	/// <summary>
	/// Every kind is italic; only kind 10 adds border 8, drawn with a string used nowhere else in
	/// this class.
	/// </summary>
	public Aspose.Cells.Style CreateLastRowSubheadingStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		style.Font.IsItalic = true;
		if (c == (StyleKind)10)
		{
			style.SetBorder(8, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	public override void ApplyLastRowSubheadingStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, CreateLastRowSubheadingStyle((StyleKind)0)), new CellStylePair((StyleKind)10, CreateLastRowSubheadingStyle((StyleKind)10)) });
	}

	/// <summary>
	/// Kind 15 is centered and gets borders 3, 4 and 5 only when the pivot table has exactly one
	/// column field. Kind 0 is 10-point, bold, centered and bordered at four indexes. Any other
	/// kind returns an unmodified style.
	/// </summary>
	public Aspose.Cells.Style CreateLastColumnSubheadingStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		if (c == (StyleKind)15)
		{
			style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
			if (PivotTable.ColumnFields.Count == 1)
			{
				style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
				style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
				style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			}
		}
		else if ((int)c == 0)
		{
			style.Font.Size = 10;
			style.Font.IsBold = true;
			style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	public override void ApplyLastColumnSubheadingStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, CreateLastColumnSubheadingStyle((StyleKind)0)), new CellStylePair((StyleKind)15, CreateLastColumnSubheadingStyle((StyleKind)15)) });
	}

	/// <summary>
	/// Kind 11 is bold with border 8; every other kind, such as the 15 passed by
	/// ApplyFirstRowSubheadingStyle, gets border 5 only.
	/// </summary>
	public Aspose.Cells.Style CreateFirstRowSubheadingStyle(StyleKind c)
	{
		Aspose.Cells.Style style = null;
		if (c == (StyleKind)11)
		{
			style = new Aspose.Cells.Style(Worksheets);
			style.Font.IsBold = true;
			style.SetBorder(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		else
		{
			style = new Aspose.Cells.Style(Worksheets);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	public override void ApplyFirstRowSubheadingStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)11, CreateFirstRowSubheadingStyle((StyleKind)11)), new CellStylePair((StyleKind)15, CreateFirstRowSubheadingStyle((StyleKind)15)) });
	}

	/// <summary>
	/// Kind 11 gets borders 3, 5 and 8, kind 10 gets border 5, and any other kind returns a style
	/// with nothing set.
	/// </summary>
	public Aspose.Cells.Style CreateSecondRowSubheadingStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		if (c == (StyleKind)11)
		{
			style = new Aspose.Cells.Style(Worksheets);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		else if (c == (StyleKind)10)
		{
			style = new Aspose.Cells.Style(Worksheets);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	/// <summary>
	/// Only kind 12 gets border 5; other kinds return a style with nothing set.
	/// </summary>
	public Aspose.Cells.Style CreateThirdRowSubheadingStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		if (c == (StyleKind)12)
		{
			style = new Aspose.Cells.Style(Worksheets);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	public override void ApplySecondRowSubheadingStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)11, CreateSecondRowSubheadingStyle((StyleKind)11)), new CellStylePair((StyleKind)10, CreateSecondRowSubheadingStyle((StyleKind)10)) });
	}

	public override void ApplyThirdRowSubheadingStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)12, CreateThirdRowSubheadingStyle((StyleKind)12)) });
	}

	/// <summary>
	/// Each subtotal row level registers kinds 12 and 10, differing only in the element type handed
	/// to CreateSubtotalStyle.
	/// </summary>
	public override void ApplyFirstSubtotalRowStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, new CellStylePair[] { new CellStylePair((StyleKind)12, CreateSubtotalStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, (StyleKind)12)), new CellStylePair((StyleKind)10, CreateSubtotalStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, (StyleKind)10)) });
	}

	public override void ApplySecondSubtotalRowStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, new CellStylePair[] { new CellStylePair((StyleKind)12, CreateSubtotalStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, (StyleKind)12)), new CellStylePair((StyleKind)10, CreateSubtotalStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, (StyleKind)10)) });
	}

	public override void ApplyThirdSubtotalRowStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalRow, new CellStylePair[] { new CellStylePair((StyleKind)12, CreateSubtotalStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalRow, (StyleKind)12)), new CellStylePair((StyleKind)10, CreateSubtotalStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalRow, (StyleKind)10)) });
	}

	/// <summary>
	/// Bold is set only for FirstSubtotalRow. Border 0 is always drawn, with the string also used
	/// by the grand total row, and kind 10 adds border 5. Example: SecondSubtotalRow with kind 12
	/// yields normal weight and border 0 alone; FirstSubtotalRow with kind 10 is bold with borders
	/// 0 and 5.
	/// </summary>
	public Aspose.Cells.Style CreateSubtotalStyle(Aspose.Cells.Tables.TableStyleElementType c, StyleKind e)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		if (c == Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow)
		{
			style.Font.IsBold = true;
		}
		style.SetBorder(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		if (e == (StyleKind)10)
		{
			style.SetBorder(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	public override void ApplyGrandTotalColumnStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalColumn, new CellStylePair[] { new CellStylePair((StyleKind)2, CreateGrandTotalColumnStyle((StyleKind)2)), new CellStylePair((StyleKind)0, CreateGrandTotalColumnStyle((StyleKind)0)) });
	}

	/// <summary>
	/// The argument is ignored, so kinds 2 and 10 from ApplyGrandTotalRowStyle both get bold text
	/// with borders 5 and 0.
	/// </summary>
	public Aspose.Cells.Style CreateGrandTotalRowStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets)
		{
			Font = 
			{
				IsBold = true
			}
		};
		style.SetBorder(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		style.SetBorder(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		return style;
	}

	public override void ApplyGrandTotalRowStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, new CellStylePair[] { new CellStylePair((StyleKind)2, CreateGrandTotalRowStyle((StyleKind)2)), new CellStylePair((StyleKind)10, CreateGrandTotalRowStyle((StyleKind)10)) });
	}

	/// <summary>
	/// Kind 2 is bold without borders. Any other kind, here the 0 registered by
	/// ApplyGrandTotalColumnStyle, gets borders 3, 4 and 5 at normal weight.
	/// </summary>
	public Aspose.Cells.Style CreateGrandTotalColumnStyle(StyleKind c)
	{
		Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
		if (c == (StyleKind)2)
		{
			style.Font.IsBold = true;
		}
		else
		{
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0.0);
		}
		return style;
	}

	public override void ApplyFirstColumnStyle()
	{
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, new CellStylePair[] { new CellStylePair((StyleKind)17, CreateFirstColumnStyle((StyleKind)17)) });
	}

	/// <summary>
	/// Row subheadings scale with the row field count. With three row fields, the first and second
	/// are applied and the third is skipped; with one row field, none are.
	/// </summary>
	internal override Aspose.Cells.Tables.TableStyle BuildTableStyle()
	{
		ApplyWholeTableStyle();
		ApplyPageFieldLabelsStyle();
		ApplyPageFieldValuesStyle();
		ApplyFirstColumnStyle();
		ApplyFirstHeaderCellStyle();
		ApplyFirstSubtotalColumnStyle();
		ApplySecondSubtotalColumnStyle();
		ApplyThirdSubtotalColumnStyle();
		ApplyHeaderRowStyle();
		ApplyBlankRowStyle();
		ApplyFirstSubtotalRowStyle();
		ApplySecondSubtotalRowStyle();
		ApplyThirdSubtotalRowStyle();
		if (PivotTable.RowFields.Count > 1)
		{
			ApplyFirstRowSubheadingStyle();
		}
		if (PivotTable.RowFields.Count > 2)
		{
			ApplySecondRowSubheadingStyle();
		}
		if (PivotTable.RowFields.Count > 3)
		{
			ApplyThirdRowSubheadingStyle();
		}
		ApplyGrandTotalRowStyle();
		// Column subheadings come after the grand total row. The first of them adds nothing when
		// the pivot table has at most one column field.
		ApplyFirstColumnSubheadingStyle();
		ApplyThirdColumnSubheadingStyle();
		ApplyLastColumnSubheadingStyle();
		ApplyLastRowSubheadingStyle();
		ApplySecondColumnSubheadingStyle();
		ApplyGrandTotalColumnStyle();
		return TableStyle;
	}
}
