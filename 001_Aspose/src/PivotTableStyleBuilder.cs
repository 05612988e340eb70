/*
 * Builds a TableStyle for a pivot table from per-element Style getters that subclasses override.
 * CreateForAutoFormat picks the subclass for the pivot table's AutoFormatType. TableStyle must
 * exist, normally through the protected CreateTableStyle, before BuildTableStyle runs.
 * BuildTableStyle calls the Apply methods in one of two fixed orders chosen by HeaderRowFirst.
 * Each Apply method turns a non-null getter result into a TableStyleElement appended to
 * TableStyle's elements, and row subtotal and row subheading elements are added only when the
 * pivot has enough row fields.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
using System;
using System.Drawing;

internal abstract class PivotTableStyleBuilder
{
	/// <summary>
	/// The worksheets supply the TableStyles collection that the new style is created in and the
	/// context for the default border style.
	/// </summary>
	protected WorksheetCollection Worksheets;

	protected PivotTable PivotTable;

	/// <summary>
	/// Null until CreateTableStyle runs; every SetElementStyle overload adds into its element
	/// collection, so it has to be set before BuildTableStyle.
	/// </summary>
	protected TableStyle TableStyle;

	/// <summary>
	/// Selects the element order used by BuildTableStyle; it stays false unless a subclass sets it.
	/// </summary>
	protected bool HeaderRowFirst;

	/// <summary>
	/// Computed once in the constructor from the row fields, so row fields changed afterwards are
	/// not reflected here.
	/// </summary>
	protected bool HasRowFieldSubtotals;

	protected bool HasColumnFields;

	internal PivotTableStyleBuilder(WorksheetCollection worksheets, PivotTable pivotTable)
	{
		Worksheets = worksheets;
		PivotTable = pivotTable;
		HasRowFieldSubtotals = PivotFormatHelper.AllFieldsHiddenInOutline(pivotTable.RowFields);
	}

	/// <summary>
	/// Starts from the black-bordered style made by PivotFormatHelper, then also sets border 7 to
	/// black with the same line-style string; the base page field getters return this.
	/// </summary>
	public Style CreateDefaultStyle()
	{
		Style style = PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
		style.SetBorder(7, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0.0);
		return style;
	}

	/// <summary>
	/// Subclasses call this to give TableStyle its value, inside the workbook's TableStyles
	/// collection, before BuildTableStyle writes elements into it.
	/// </summary>
	protected void CreateTableStyle(string name)
	{
		TableStyle = new TableStyle(Worksheets.TableStyles, name);
	}

	/// <summary>
	/// Indexes at or past the field count are treated as not hidden, so with 2 fields index 2
	/// returns false instead of failing; otherwise a field counts as hidden when ShowInOutlineForm
	/// is false.
	/// </summary>
	internal static bool IsFieldHiddenInOutline(PivotFieldCollection fields, int index)
	{
		if (index >= fields.Count)
		{
			return false;
		}
		return !fields[index].ShowInOutlineForm;
	}

	/// <summary>
	/// Maps each AutoFormatType, including Classic and None, to its own builder; any other value
	/// returns null, so callers must check the result before building.
	/// </summary>
	internal static PivotTableStyleBuilder CreateForAutoFormat(WorksheetCollection worksheets, PivotTable pivotTable)
	{
		switch (pivotTable.AutoFormatType)
		{
		case PivotTableAutoFormatType.Table1:
			return new PivotTableStyle(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table2:
			return new PivotTableStyleBuilder6(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table3:
			return new PivotTableStyleBuilder8(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table4:
			return new PivotTableStyle5(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table5:
			return new Table5PivotStyleBuilder(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table6:
			return new PivotTableStyle4(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table7:
			return new PivotTableStyleBuilder2(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table8:
			return new PivotTableStyle6(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table9:
			return new PivotTableStyleBuilder5(worksheets, pivotTable);
		case PivotTableAutoFormatType.Table10:
			return new PivotTableStyleBuilder4(worksheets, pivotTable);
		case PivotTableAutoFormatType.Classic:
			return new PivotTableStyleOverrides(worksheets, pivotTable);
		case PivotTableAutoFormatType.None:
			return new PivotTableStyleProvider(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report1:
			return new Report1PivotStyleBuilder(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report2:
			return new Report2PivotStyleBuilder(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report3:
			return new PivotStyleFactory(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report4:
			return new PivotTableStyle7(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report5:
			return new PivotTableStyleBuilder7(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report6:
			return new PivotTableStyleBuilder9(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report7:
			return new PivotTableStyleBuilder3(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report8:
			return new PivotTableStyle2(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report9:
			return new PivotStyleFactory2(worksheets, pivotTable);
		case PivotTableAutoFormatType.Report10:
			return new PivotTableStyle3(worksheets, pivotTable);
		default:
			return null;
		}
	}

	/// <summary>
	/// Getters return null here, which makes the matching Apply method skip that element;
	/// subclasses override only the elements they style.
	/// </summary>
	public virtual Style WholeTableStyle()
	{
		return null;
	}

	/// <summary>
	/// Page field labels and values are the exception: unless overridden they return
	/// CreateDefaultStyle, so the base Apply methods add both of these elements.
	/// </summary>
	public virtual Style PageFieldLabelsStyle()
	{
		return CreateDefaultStyle();
	}

	public virtual Style PageFieldValuesStyle()
	{
		return CreateDefaultStyle();
	}

	public virtual Style FirstColumnStyle()
	{
		return null;
	}

	public virtual Style HeaderRowStyle()
	{
		return null;
	}

	public virtual Style FirstHeaderCellStyle()
	{
		return null;
	}

	public virtual Style FirstSubtotalColumnStyle()
	{
		return null;
	}

	public virtual Style SecondSubtotalColumnStyle()
	{
		return null;
	}

	public virtual Style ThirdSubtotalColumnStyle()
	{
		return null;
	}

	public virtual Style FirstColumnSubheadingStyle()
	{
		return null;
	}

	public virtual Style SecondColumnSubheadingStyle()
	{
		return null;
	}

	public virtual Style ThirdColumnSubheadingStyle()
	{
		return null;
	}

	public virtual Style LastColumnSubheadingStyle()
	{
		return null;
	}

	public virtual Style LastRowSubheadingStyle()
	{
		return null;
	}

	public virtual Style BlankRowStyle()
	{
		return null;
	}

	public virtual Style FirstSubtotalRowStyle()
	{
		return null;
	}

	public virtual Style SecondSubtotalRowStyle()
	{
		return null;
	}

	public virtual Style ThirdSubtotalRowStyle()
	{
		return null;
	}

	public virtual Style FirstRowSubheadingStyle()
	{
		return null;
	}

	public virtual Style SecondRowSubheadingStyle()
	{
		return null;
	}

	public virtual Style ThirdRowSubheadingStyle()
	{
		return null;
	}

	public virtual Style GrandTotalRowStyle()
	{
		return null;
	}

	public virtual Style GrandTotalColumnStyle()
	{
		return null;
	}

	/// <summary>
	/// Every Apply method follows this pattern: ask the getter, and add an element of the matching
	/// type only when it returns a style.
	/// </summary>
	public virtual void ApplyWholeTableStyle()
	{
		Style style = WholeTableStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.WholeTable, style);
		}
	}

	public virtual void ApplyPageFieldLabelsStyle()
	{
		Style style = PageFieldLabelsStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.PageFieldLabels, style);
		}
	}

	public virtual void ApplyPageFieldValuesStyle()
	{
		Style style = PageFieldValuesStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.PageFieldValues, style);
		}
	}

	public virtual void ApplyFirstColumnStyle()
	{
		Style style = FirstColumnStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.FirstColumn, style);
		}
	}

	public virtual void ApplyHeaderRowStyle()
	{
		Style style = HeaderRowStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.HeaderRow, style);
		}
	}

	public virtual void ApplyFirstHeaderCellStyle()
	{
		Style style = FirstHeaderCellStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.FirstHeaderCell, style);
		}
	}

	public virtual void ApplyFirstSubtotalColumnStyle()
	{
		Style style = FirstSubtotalColumnStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.FirstSubtotalColumn, style);
		}
	}

	public virtual void ApplySecondSubtotalColumnStyle()
	{
		Style style = SecondSubtotalColumnStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.SecondSubtotalColumn, style);
		}
	}

	public virtual void ApplyThirdSubtotalColumnStyle()
	{
		Style style = ThirdSubtotalColumnStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.ThirdSubtotalColumn, style);
		}
	}

	public virtual void ApplyFirstColumnSubheadingStyle()
	{
		Style style = FirstColumnSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.FirstColumnSubheading, style);
		}
	}

	public virtual void ApplySecondColumnSubheadingStyle()
	{
		Style style = SecondColumnSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.SecondColumnSubheading, style);
		}
	}

	public virtual void ApplyThirdColumnSubheadingStyle()
	{
		Style style = ThirdColumnSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.ThirdColumnSubheading, style);
		}
	}

	public virtual void ApplyLastColumnSubheadingStyle()
	{
		Style style = LastColumnSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.LastColumnSubheading, style);
		}
	}

	public virtual void ApplyLastRowSubheadingStyle()
	{
		Style style = LastRowSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.LastRowSubheading, style);
		}
	}

	public virtual void ApplyBlankRowStyle()
	{
		Style style = BlankRowStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.BlankRow, style);
		}
	}

	public virtual void ApplyFirstSubtotalRowStyle()
	{
		Style style = FirstSubtotalRowStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.FirstSubtotalRow, style);
		}
	}

	public virtual void ApplySecondSubtotalRowStyle()
	{
		Style style = SecondSubtotalRowStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.SecondSubtotalRow, style);
		}
	}

	public virtual void ApplyThirdSubtotalRowStyle()
	{
		Style style = ThirdSubtotalRowStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.ThirdSubtotalRow, style);
		}
	}

	public virtual void ApplyFirstRowSubheadingStyle()
	{
		Style style = FirstRowSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.FirstRowSubheading, style);
		}
	}

	public virtual void ApplySecondRowSubheadingStyle()
	{
		Style style = SecondRowSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.SecondRowSubheading, style);
		}
	}

	public virtual void ApplyThirdRowSubheadingStyle()
	{
		Style style = ThirdRowSubheadingStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.ThirdRowSubheading, style);
		}
	}

	public virtual void ApplyGrandTotalRowStyle()
	{
		Style style = GrandTotalRowStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.GrandTotalRow, style);
		}
	}

	public virtual void ApplyGrandTotalColumnStyle()
	{
		Style style = GrandTotalColumnStyle();
		if (style != null)
		{
			SetElementStyle(TableStyleElementType.GrandTotalColumn, style);
		}
	}

	/// <summary>
	/// Hook with no default behaviour; BuildTableStyle calls it only when HeaderRowFirst is true,
	/// after the subtotal rows and before the row subheadings, so a subclass can add elements at
	/// that point.
	/// </summary>
	public virtual void OnApplyStyles()
	{
	}

	/// <summary>
	/// Builds the element against TableStyle's element collection, applies the single style to it,
	/// then appends it.
	/// </summary>
	protected virtual void SetElementStyle(TableStyleElementType elementType, Style style)
	{
		TableStyleElement tableStyleElement = new TableStyleElement(TableStyle.TableStyleElements, elementType);
		tableStyleElement.ApplyStyle(style);
		TableStyle.TableStyleElements.AddElement(tableStyleElement);
	}

	/// <summary>
	/// Takes the formatting from the pairs handed to the element constructor instead of a single
	/// Style, so no ApplyStyle call is made.
	/// </summary>
	protected virtual void SetElementStyle(TableStyleElementType elementType, CellStylePair[] pairs)
	{
		TableStyleElement tableStyleElement = new TableStyleElement(TableStyle.TableStyleElements, elementType, pairs);
		TableStyle.TableStyleElements.AddElement(tableStyleElement);
	}

	/// <summary>
	/// Same as the pairs overload, but StripeSize is set before the element is appended.
	/// </summary>
	protected virtual void SetElementStyle(TableStyleElementType elementType, CellStylePair[] pairs, int stripeSize)
	{
		TableStyleElement tableStyleElement = new TableStyleElement(TableStyle.TableStyleElements, elementType, pairs);
		tableStyleElement.StripeSize = stripeSize;
		TableStyle.TableStyleElements.AddElement(tableStyleElement);
	}

	/// <summary>
	/// Whole table and both page field elements come first in either order; last row subheading and
	/// grand total row are added regardless of the field count.
	/// </summary>
	internal virtual TableStyle BuildTableStyle()
	{
		ApplyWholeTableStyle();
		ApplyPageFieldLabelsStyle();
		ApplyPageFieldValuesStyle();
		// With HeaderRowFirst, the column elements and the grand total column go before the header
		// row; otherwise the header row follows the first column, and the grand total column comes
		// just before the grand total row.
		if (HeaderRowFirst)
		{
			ApplyFirstColumnStyle();
			ApplyFirstHeaderCellStyle();
			ApplyFirstSubtotalColumnStyle();
			ApplySecondSubtotalColumnStyle();
			ApplyThirdSubtotalColumnStyle();
			ApplyFirstColumnSubheadingStyle();
			ApplySecondColumnSubheadingStyle();
			ApplyThirdColumnSubheadingStyle();
			ApplyLastColumnSubheadingStyle();
			ApplyGrandTotalColumnStyle();
			ApplyHeaderRowStyle();
			ApplyBlankRowStyle();
			// Row levels depend on the row field count: with 2 row fields only the first subtotal
			// row is added, with 3 the first two, and with 4 or more all three; the row
			// subheadings below follow the same rule.
			if (PivotTable.RowFields.Count >= 2)
			{
				ApplyFirstSubtotalRowStyle();
			}
			if (PivotTable.RowFields.Count >= 3)
			{
				ApplySecondSubtotalRowStyle();
			}
			if (PivotTable.RowFields.Count >= 4)
			{
				ApplyThirdSubtotalRowStyle();
			}
			OnApplyStyles();
			if (PivotTable.RowFields.Count >= 2)
			{
				ApplyFirstRowSubheadingStyle();
			}
			if (PivotTable.RowFields.Count >= 3)
			{
				ApplySecondRowSubheadingStyle();
			}
			if (PivotTable.RowFields.Count >= 4)
			{
				ApplyThirdRowSubheadingStyle();
			}
			ApplyLastRowSubheadingStyle();
			ApplyGrandTotalRowStyle();
		}
		else
		{
			ApplyFirstColumnStyle();
			ApplyHeaderRowStyle();
			ApplyFirstHeaderCellStyle();
			ApplyFirstSubtotalColumnStyle();
			ApplySecondSubtotalColumnStyle();
			ApplyThirdSubtotalColumnStyle();
			ApplyBlankRowStyle();
			if (PivotTable.RowFields.Count >= 2)
			{
				ApplyFirstSubtotalRowStyle();
			}
			if (PivotTable.RowFields.Count >= 3)
			{
				ApplySecondSubtotalRowStyle();
			}
			if (PivotTable.RowFields.Count >= 4)
			{
				ApplyThirdSubtotalRowStyle();
			}
			ApplyFirstColumnSubheadingStyle();
			ApplySecondColumnSubheadingStyle();
			ApplyThirdColumnSubheadingStyle();
			ApplyLastColumnSubheadingStyle();
			if (PivotTable.RowFields.Count >= 2)
			{
				ApplyFirstRowSubheadingStyle();
			}
			if (PivotTable.RowFields.Count >= 3)
			{
				ApplySecondRowSubheadingStyle();
			}
			if (PivotTable.RowFields.Count >= 4)
			{
				ApplyThirdRowSubheadingStyle();
			}
			ApplyLastRowSubheadingStyle();
			ApplyGrandTotalColumnStyle();
			ApplyGrandTotalRowStyle();
		}
		return TableStyle;
	}
}
