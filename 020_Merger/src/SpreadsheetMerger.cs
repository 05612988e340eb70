#pragma warning disable
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SpreadsheetMerger : IDiagramMerger
{
    public SpreadsheetMerger()
    {
    }

    public Stream Merge(List<DocumentSource> sources, FileFormat2 format)
    {
        Stream memoryStream;
        using (var target = new WorkbookLoader().document)
        {
            target.Worksheets.Clear();
            foreach (var source in sources)
            {
                if (source.GetStream().CanSeek)
                {
                    source.GetStream().Seek(0L, SeekOrigin.Begin);
                }

                var loadConfig = new CellsWorkbookLoader(source.GetFileFormat(), source.GetFileName());
                loadConfig.isPrimary = false;
                var workbook = new WorkbookLoader(source.GetStream(), loadConfig).document;
                try
                {
                    target.Combine(workbook);
                }
                finally
                {
                    if (workbook != null)
                    {
                        workbook.Dispose();
                    }
                }
            }

            WorkbookHelper.RemoveExtraSheets(target);
            memoryStream = SaveSheetsAsText(target);
        }

        return memoryStream;
    }

    private MemoryStream SaveSheetsAsText(Aspose.Cells.Workbook workbook)
    {
        var result = new byte[0];
        var saveOptions = new Aspose.Cells.TxtSaveOptions();
        saveOptions.Separator = '\t';

        for (var index = 0; index < workbook.Worksheets.Count; index++)
        {
            var sheetStream = new MemoryStream();
            workbook.Worksheets.ActiveSheetIndex = index;
            workbook.Save(sheetStream, saveOptions);
            sheetStream.Position = 0L;
            var sheetBytes = sheetStream.ToArray();
            var combined = new byte[result.Length + sheetBytes.Length];
            System.Array.Copy(result, 0, combined, 0, result.Length);
            System.Array.Copy(sheetBytes, 0, combined, result.Length, sheetBytes.Length);
            result = combined;
        }

        return new MemoryStream(result);
    }
}
