/*
 * Supplies the element styles for the "BanDed" pivot table style and builds its shared styles once
 * in the constructor, using black borders normally and gray (171, 171, 171) when pivot.cgqg is
 * set. Most overrides return one of three shared Style instances, so changing a returned style
 * affects every element that uses it. The Apply methods register label, value or subtotal pairs
 * through SetElementStyle instead, and several skip or vary their output depending on cgqg, row
 * field subtotals or the number of column fields.
 */
using System;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;

internal sealed class PivotTableStyleOverrides : PivotTableStyleBuilder
{
	Color borderColor;
	Style borderStyle;
	Style subtotalRowStyle;
	Style subheadingStyle;

	internal PivotTableStyleOverrides(WorksheetCollection wsc, PivotTable pivot) : base(wsc, pivot)
	{
		CreateTableStyle ("BanDed");

		borderColor = Color.Black;
		if (pivot.cgqg)
			borderColor = Color.FromArgb (171, 171, 171);

		borderStyle = PivotFormatHelper.CreateColoredBorderStyle (wsc, "BanDed", borderColor);

		// Subtotal rows and subheadings use the same border colour but differ in the second chyq
		// code, 0 against 4, and every call passes 0 as its last argument.
		subtotalRowStyle = new Style (wsc);
		subtotalRowStyle.chyq (5, "BanDed", ColorType.RGB, borderColor.ToArgb (), 0.000000);
		subtotalRowStyle.chyq (0, "BanDed", ColorType.RGB, borderColor.ToArgb (), 0.000000);

		subheadingStyle = new Style (wsc);
		subheadingStyle.chyq (5, "BanDed", ColorType.RGB, borderColor.ToArgb (), 0.000000);
		subheadingStyle.chyq (4, "BanDed", ColorType.RGB, borderColor.ToArgb (), 0.000000);
	}

	public override Style PageFieldLabelsStyle ()
	{
		// Page field labels and values get the result of CreateDefaultStyle on each call instead
		// of one of the shared fields.
		return CreateDefaultStyle ();
	}

	public override Style PageFieldValuesStyle ()
	{
		return CreateDefaultStyle();
	}

	public override Style WholeTableStyle()
	{
		return borderStyle;
	}

	public override Style FirstHeaderCellStyle()
	{
		return borderStyle;
	}

	public override Style HeaderRowStyle()
	{
		return borderStyle;
	}

	public override void ApplyFirstColumnStyle()
	{
		// When cgqg is set, this style goes to value-only cells and a new style with chyq code 5
		// goes to labels; otherwise it first receives chyq code 8, serves label-only cells, and
		// borderStyle covers both.
		Style style = PivotFormatHelper.CreateBlackBorderStyle (Worksheets, "BanDed");

		if (PivotTable.cgqg)
		{
			Style style1 = new Style (Worksheets);
			// This uses the same "BanDed" table style name as everywhere else.
			style1.chyq (5, "BanDed", ColorType.RGB, borderColor.ToArgb (), 0.000000);

			SetElementStyle(TableStyleElementType.FirstColumn, new CellStylePair[]{
				new CellStylePair (StyleKind.LabelOnly, style1),
				new CellStylePair (StyleKind.ValueOnly, style)});
		}
		else
		{
			style.chyq (8, "BanDed", ColorType.RGB, borderColor.ToArgb (), 0.000000);

			SetElementStyle(TableStyleElementType.FirstColumn, new CellStylePair[]{
				new CellStylePair (StyleKind.LabelOnly, style), 
				new CellStylePair (StyleKind.Both, borderStyle)});
		}
	}

	public override Style FirstRowSubheadingStyle()
	{
		// Null means no style at this level; it is returned when row fields have no subtotals or
		// cgqg is set, and the second and third levels apply the same test.
		if (!HasRowFieldSubtotals || PivotTable.cgqg)
			return null;
		return subheadingStyle;
	}

	public override Style SecondRowSubheadingStyle()
	{
		if (!HasRowFieldSubtotals || PivotTable.cgqg)
			return null;
		return subheadingStyle;
	}

	public override Style ThirdRowSubheadingStyle()
	{
		if (!HasRowFieldSubtotals || PivotTable.cgqg)
			return null;
		return subheadingStyle;
	}

	public override Style FirstSubtotalRowStyle()
	{
		return subtotalRowStyle;
	}

	public override Style SecondSubtotalRowStyle()
	{
		return subtotalRowStyle;
	}

	public override Style ThirdSubtotalRowStyle()
	{
		return subtotalRowStyle;
	}

	public override Style GrandTotalRowStyle()
	{
		return subtotalRowStyle;
	}

	public override void ApplyLastRowSubheadingStyle()
	{
		// Registers the field-label style under exactly the condition that lets the row subheading
		// getters return a style.
		if (HasRowFieldSubtotals && !PivotTable.cgqg)
		{
			SetElementStyle(TableStyleElementType.LastRowSubheading, new CellStylePair[]{
				new CellStylePair (StyleKind.FieldLabelOnly, borderStyle)});
		}
	}

	public override void ApplyFirstColumnSubheadingStyle()
	{
		// With fewer than two column fields nothing is registered for the first level, while the
		// second, third and last levels below register every time.
		if (PivotTable.ColumnFields.Count < 2)
			return;

		SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[]{
			new CellStylePair (StyleKind.Subtotal, borderStyle), 
			new CellStylePair (StyleKind.FieldLabelOnly, borderStyle)});
	}

	public override void ApplySecondColumnSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.SecondColumnSubheading, new CellStylePair[]{
			new CellStylePair (StyleKind.FieldLabelOnly, borderStyle)});
	}

	public override void ApplyThirdColumnSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.ThirdColumnSubheading, new CellStylePair[]{
			new CellStylePair (StyleKind.FieldLabelOnly, borderStyle)});
	}

	public override void ApplyLastColumnSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[]{
			new CellStylePair (StyleKind.Both, borderStyle)});
	}

	public override Style SecondSubtotalColumnStyle()
	{
		return borderStyle;
	}

	public override Style FirstSubtotalColumnStyle()
	{
		return borderStyle;
	}

	public override Style ThirdSubtotalColumnStyle()
	{
		return borderStyle;
	}

	public override Style GrandTotalColumnStyle()
	{
		return borderStyle;
	}
}
