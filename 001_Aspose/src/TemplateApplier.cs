/*
 * Looks up a fixed record in the chart book and casts it to ChildRecordSet, discarding the result.
 */
using Aspose.Cells;

internal sealed class TemplateApplier
{
	internal static ChartBook SharedTemplate;

	internal void ApplyTemplate(ChartBook book, Workbook workbook, NumbersWorkbookSaver saver)
	{
		_ = (ChildRecordSet)ChartBook.FindRecord(book, StringTable.Get(-301324290));
	}
}
