/*
 * Pivot table style builder whose table style is created from "Calibri" at construction. Its page
 * field label and page field value styles both come from CreateDefaultStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotTableStyleProvider : PivotTableStyleBuilder
{
	internal PivotTableStyleProvider(WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable)
		: base(worksheets, pivotTable)
	{
		this.CreateTableStyle("Calibri");
	}

	public override Style PageFieldLabelsStyle()
	{
		return this.CreateDefaultStyle();
	}

	public override Style PageFieldValuesStyle()
	{
		return this.CreateDefaultStyle();
	}
}
