/*
 * Loads a workbook through the loader chosen by usePostLoader, then clears the cached source info
 * and cache when loading reported errors or the info fails validation. If that check throws, the
 * same data is cleared, the exception is reported and an IO warning goes to the callback; the
 * loader is always disposed.
 */
using System;
using Aspose.Cells;

internal sealed class WorkbookLoader4
{
	internal static void LoadWorkbook(Workbook workbook, LoadOptions options, bool usePostLoader)
	{
		RichValueLoader loader = null;
		loader = ((!usePostLoader) ? ((RichValueLoader)new ConnectionSource(workbook, options)) : ((RichValueLoader)new WorkbookPostLoader(workbook, options)));
		try
		{
		loader.Load();
		try
		{
			if (loader.State.HasErrors || !workbook.WorkbookData.SourceInfo.IsValid(loader.State.Options.UseFilter ? loader.State.Filter : null))
			{
				workbook.WorkbookData.SourceInfo = null;
				workbook.WorkbookData.SourceCache = null;
			}
		}
		catch (Exception ex)
		{
			workbook.WorkbookData.SourceInfo = null;
			workbook.WorkbookData.SourceCache = null;
			ExceptionFormatter.ReportException(ex);
			WarningInfo warning = new WarningInfo(ExceptionType.IO, StringTable.GetString(-301338872));
			workbook.Settings.WarningCallback.Warning(warning);
		}
		}
		finally
		{
			loader?.Dispose();
		}
	}
}
