/*
 * Converts DjVu documents into spreadsheet formats by turning pages into pictures. A workbook is
 * created and emptied of its starting sheets. For a given page, a new worksheet is added, the page
 * is rendered as a truecolor-with-alpha PNG into a memory stream, and that image is placed at the
 * sheet's top-left cell.
 */
using Aspose.Cells;

using SelneNo;
using SelneNo.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SpreadsheetToImageConverter : ConverterBase<DjvuDocumentLoader, GalnoRas.Conversion.Options.Convert.SpreadsheetConvertOptions>
{
    public SpreadsheetToImageConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Pairs every type DjVuImageLoader.CanLoad lists with ten spreadsheet targets, Xls through
    /// Xlam.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<DjvuDocumentLoader, GalnoRas.Conversion.Options.Convert.SpreadsheetConvertOptions>.CreateSourceTargetPairs(DjVuImageLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xls, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsx, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsm, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlsb, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Csv, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Ods, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xltx, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xltm, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Tsv, GalnoRas.Conversion.FileTypes.SpreadsheetFileType.Xlam });
    private static global::Aspose.Cells.Workbook CreateWorkbook()
    {
        Aspose.Cells.Workbook workbook = DocumentLoader2.CreateSpreadsheet();
        // Removes any sheets the workbook starts with, so the only sheets left are those
        // AddPageSheet adds.
        workbook.Worksheets.Clear();
        return workbook;
    }

    private static void AddPageSheet(DjvuDocumentLoader source, global::Aspose.Cells.Workbook workbook, global::System.Int32 pageNumber)
    {
        // Worksheets.Add returns the new sheet's index, which is then used to fetch the sheet
        // itself.
        System.Int32 sheetIndex = workbook.Worksheets.Add();
        Aspose.Cells.Worksheet worksheet = workbook.Worksheets[sheetIndex];
        System.IO.Stream pageImage = new System.IO.MemoryStream();
        try
        {
            // The page is rendered into the memory stream and passed to Pictures.Add at row 0,
            // column 0 while the stream is still open. The finally block disposes the stream
            // whether saving or inserting succeeds or throws.
            source.GetDocument().Save(pageImage, CreatePageOptions(pageNumber));
            worksheet.Pictures.Add(0, 0, pageImage);
        }
        finally
        {
            ((System.IDisposable)pageImage).Dispose();
        }
    }

    private static global::SelneNo.ImageOptionsBase CreatePageOptions(global::System.Int32 pageNumber)
    {
        SelneNo.ImageOptions.PngOptions pngOptions = new SelneNo.ImageOptions.PngOptions { ColorType = SelneNo.FileFormats.Png.PngColorType.TruecolorWithAlpha };
        // pageNumber is one-based and the range start is one less, so page 3 gives a range
        // starting at 2; the second argument is always 1.
        SelneNo.IntRange pageRange = new SelneNo.IntRange(pageNumber - 1, 1);
        pngOptions.MultiPageOptions = new SelneNo.ImageOptions.DjvuMultiPageOptions(pageRange);
        return pngOptions;
    }
}
