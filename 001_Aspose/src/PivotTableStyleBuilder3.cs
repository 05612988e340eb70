/*
 * Builds a fixed pivot table style. The constructor creates a table style, and each Apply override
 * passes pairs of style kind and cell style to SetElementStyle for one table element type. Every
 * Create helper builds a new Style against the same worksheets for the requested StyleKind, so
 * each call returns a separate object. Headers and the first subtotal row use bold white text on a
 * solid black fill. Gray fills, dark gray fonts and black borders mark the other subtotal and
 * subheading levels.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;

internal sealed class PivotTableStyleBuilder3 : PivotTableStyleBuilder
{

	internal PivotTableStyleBuilder3(WorksheetCollection cloud, PivotTable pt)
		: base(cloud, pt)
	{

		// The table style is created at construction, so it exists before any Apply method is
		// called on the instance.
		CreateTableStyle(StringTable.GetString(-301173551));
	}
	public Style CreateStyleForKind(StyleKind etype)
	{
		// Any kind other than the four listed, such as DataRow, returns null.
		Style style = null;
		switch (etype)
		{
			case StyleKind.WholeTable:
				style = PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
				break;
			case StyleKind.DataArea:
				style = new Style(Worksheets);
				style.HorizontalAlignment = TextAlignmentType.Right;
				break;
			case StyleKind.RowHeader:
				style = new Style(Worksheets);
				// The row-header and column-header styles differ only in the border index passed,
				// 3 versus 4.
				style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
				break;
			case StyleKind.ColumnHeader:
				style = new Style(Worksheets);
				style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
				break;
		}
		return style;
	}
	public override void ApplyWholeTableStyle()
	{
		// The whole-table element gets two entries: a black-bordered style for the whole table and
		// right alignment for the data area.
		SetElementStyle(
			TableStyleElementType.WholeTable,
			new CellStylePair[]{
				new CellStylePair(StyleKind.WholeTable, CreateStyleForKind(StyleKind.WholeTable)),
				new CellStylePair(StyleKind.DataArea, CreateStyleForKind(StyleKind.DataArea))});
	}

	public override Style HeaderRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		// The header row and the first subtotal row differ only in font size, 11 versus 14.
		style.Font.Size = 11;
		style.Font.Color = System.Drawing.Color.White;
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = System.Drawing.Color.Black;
		return style;
	}

	public override Style FirstSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Size = 14;
		style.Font.Color = System.Drawing.Color.White;
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = System.Drawing.Color.Black;
		return style;
	}


	public override Style SecondSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Pattern = BackgroundType.Solid;
		// Each channel is 0xc0 (192), a light gray fill that the second subheading style also
		// uses.
		style.ForegroundColor = System.Drawing.Color.FromArgb(0xc0, 0xc0, 0xc0);
		return style;
	}

	public override Style ThirdSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		// 51,51,51 is the same dark gray as the 0x33 values used for the last subheading font.
		style.Font.Color = System.Drawing.Color.FromArgb(51, 51, 51);
		return style;
	}

	public Style CreateFirstRowSubheadingStyle(StyleKind ainfo)
	{
		Style style = new Style(Worksheets);
		// Only RowHeader gets formatting, so any other kind returns a style with no changes.
		if (ainfo == StyleKind.RowHeader)
		{
			style.Font.Size = 14;
			style.Font.IsBold = true;
			style.Font.Color = System.Drawing.Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = System.Drawing.Color.Black;
		}
		return style;
	}
	public override void ApplyFirstRowSubheadingStyle()
	{
		SetElementStyle(
			TableStyleElementType.FirstRowSubheading,
			new CellStylePair[]{
				new CellStylePair(StyleKind.RowHeader, CreateFirstRowSubheadingStyle(StyleKind.RowHeader))});
	}

	public Style CreateSecondRowSubheadingStyle(StyleKind ainfo)
	{
		Style style = new Style(Worksheets);
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = System.Drawing.Color.FromArgb(0xc0, 0xc0, 0xc0);
		style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		return style;
	}
	public override void ApplySecondRowSubheadingStyle()
	{
		SetElementStyle(
			TableStyleElementType.SecondRowSubheading,
			new CellStylePair[]{
				new CellStylePair(StyleKind.RowHeader, CreateSecondRowSubheadingStyle(StyleKind.RowHeader))});
	}

	public Style CreateThirdRowSubheadingStyle(StyleKind ainfo)
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Color = System.Drawing.Color.FromArgb(51, 51, 51);
		style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		return style;
	}
	public override void ApplyThirdRowSubheadingStyle()
	{
		SetElementStyle(
			TableStyleElementType.ThirdRowSubheading,
			new CellStylePair[]{
				new CellStylePair(StyleKind.RowHeader, CreateThirdRowSubheadingStyle(StyleKind.RowHeader))});
	}

	public Style CreateLastRowSubheadingStyle(StyleKind ainfo)
	{
		Style style = new Style(Worksheets);
		style.Font.Color = System.Drawing.Color.FromArgb(0x33, 0x33, 0x33);
		// RowHeader and DataRow both get the dark gray font and a black border at index 0. Only
		// RowHeader also gets a navy border at index 3, drawn with a different line-style string.
		if (ainfo == StyleKind.RowHeader)
			style.SetBorder(3, StringTable.GetString(-301360926), ColorType.RGB, System.Drawing.Color.FromArgb(0, 0, 128).ToArgb(), 0);
		style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		return style;
	}
	public override void ApplyLastRowSubheadingStyle()
	{
		SetElementStyle(
			TableStyleElementType.LastRowSubheading,
			new CellStylePair[]{
				new CellStylePair(StyleKind.RowHeader, CreateLastRowSubheadingStyle(StyleKind.RowHeader)),
				new CellStylePair(StyleKind.DataRow, CreateLastRowSubheadingStyle(StyleKind.DataRow))});
	}


	public Style CreateGrandTotalRowStyle(StyleKind ainfo)
	{
		Style style = new Style(Worksheets);
		// Row headers are only left-aligned. WholeTable gets a bold 14-point font and black
		// borders at indexes 5 and 0. Any other kind returns an unmodified style.
		if (ainfo == StyleKind.RowHeader)
		{
			style.HorizontalAlignment = TextAlignmentType.Left;
		}
		else if (ainfo == StyleKind.WholeTable)
		{
			style.Font.IsBold = true;
			style.Font.Size = 14;
			style.SetBorder(5, StringTable.GetString(-301360931), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
			style.SetBorder(0, StringTable.GetString(-301360931), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		}
		return style;
	}
	public override void ApplyGrandTotalRowStyle()
	{
		SetElementStyle(
			TableStyleElementType.GrandTotalRow,
			new CellStylePair[]{
				new CellStylePair(StyleKind.RowHeader, CreateGrandTotalRowStyle(StyleKind.RowHeader)),
				new CellStylePair(StyleKind.WholeTable, CreateGrandTotalRowStyle(StyleKind.WholeTable))});
	}



}
