using Aspose.Cells;
using GalnoRas.Merger.Appender;
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Domain.Options;
using GalnoRas.Merger.Exceptions;
using System.IO;

internal sealed class WorkbookSheetCopier : IStreamConverter
{
    /// <summary>
    /// Concats document pages described in source options into one docment.
    /// </summary>
    /// <param name="source">Source document.</param>
    /// <param name="options">Merge options.</param>
    /// <returns>Concatenated docment.</returns>
    public Stream ConvertStream(Stream source, ExtractParameters options)
    {
        //options to open             
        var loadOptions = new CellsWorkbookLoader(options.GetFormat(), options.GetName(), false);

        Workbook sourceWorkbook = new WorkbookLoader(source, loadOptions).Instance;
        Workbook result = null;
        try
        {
            //empty workbook
            result = new WorkbookLoader().Instance;

            // clear all worksheets from new document
            result.Worksheets.Clear();

            //copy workshhets described in source options from source document to the result document
            foreach (int pages in options.GetItems())
            {
                // Items are 1-based sheet numbers taken in the given order; a repeated number
                // copies the sheet again, and 0 or a number beyond the count throws.
                var sourceWksh = sourceWorkbook.Worksheets[pages - 1];
                // The new sheet is created with the source sheet's type, so the copy lands in a
                // sheet of the same kind.
                var copyWorksheetIndex = result.Worksheets.Add(sourceWksh.Type);
                result.Worksheets[copyWorksheetIndex].Copy(sourceWksh);
            }

            WorkbookHelper.RemoveExtraSheets(result);
            return SaveWorkbook(result, options.GetFormat());

        }
        finally
        {
            if (sourceWorkbook != null)
                ((System.IDisposable)sourceWorkbook).Dispose();
            if (result != null)
                ((System.IDisposable)result).Dispose();
        }
    }

    private Stream SaveWorkbook(Workbook workbook, FileFormat2 destinationFormat)
    {
        // The caller owns the returned stream.
        MemoryStream destination = new MemoryStream();
        SaveFormat format = FormatMapper3.ToCellsSaveFormat(destinationFormat);
        workbook.Save(destination, format);
        // Rewound so the caller reads from the start.
        destination.Position = 0;
        return destination;
    }
}
