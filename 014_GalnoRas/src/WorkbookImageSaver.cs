/*
 * Renders spreadsheets to images. Whole-workbook output is limited to Tif and Tiff. On Unix and
 * macOS it hands RenderPage and the page count to ImageConverter.SaveMultiFrameTiff, and elsewhere
 * it renders the workbook with WorkbookRender. Single-page output goes through RenderSheet for the
 * sheet at the 1-based page number, then through Emz gzip handling and a final
 * ImageConverter.ConvertImage pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Cells.Rendering;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class WorkbookImageSaver : ConverterBase<WorksheetTransformerBase, ImageConvertOptions>
{
    public WorkbookImageSaver(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(FileType.GetAll<SpreadsheetFileType>(),
                                                                                                            new FileType[]
                                                                                                            {
                                                                                                                ImageFileType.Tiff, ImageFileType.Tif, ImageFileType.Jpeg, ImageFileType.Jpg,
                                                                                                                ImageFileType.Png, ImageFileType.Gif, ImageFileType.Bmp, ImageFileType.Ico,
                                                                                                                ImageFileType.Psd, ImageFileType.Webp, ImageFileType.Jp2, ImageFileType.Emf,
                                                                                                                ImageFileType.Wmf, ImageFileType.Dcm, ImageFileType.Dicom, ImageFileType.Emz,
                                                                                                                ImageFileType.Wmz, ImageFileType.Tga, ImageFileType.Jfif, ImageFileType.J2k
                                                                                                            });

    protected override void WriteOutput(WorksheetTransformerBase document, Stream stream, CancellationToken cancellationToken = default)
    {
        // Any format other than Tif or Tiff is rejected with a NotSupportedException before
        // rendering starts; in this class the other CanSaveTo targets have a path only through
        // WritePage.
        if (GetConvertOptions().Format != ImageFileType.Tif && GetConvertOptions().Format != ImageFileType.Tiff)
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061102064));
        }

        var platform = Environment.OSVersion.Platform;
        if (platform == PlatformID.Unix || platform == PlatformID.MacOSX)
        {
            var convertOptions = GetConvertOptions();
            ImageConverter.SaveMultiFrameTiff<Aspose.Cells.Workbook>(document.GetDocument(), document.GetPageCount2(), stream, convertOptions, RenderPage);
            return;
        }

        // On this path, a worksheet with no used cell (LastCell null) gets an empty string written
        // to its first cell before WorkbookRender runs, which changes the loaded workbook.
        foreach (Aspose.Cells.Worksheet worksheet in document.GetDocument().Worksheets)
        {
            if (worksheet.Cells.LastCell == null)
            {
                worksheet.Cells[0, 0].Value = string.Empty;
            }
        }

        var imageOptions = CreateImageOptions(document.GetDocument());
        var render = new WorkbookRender(document.GetDocument(), imageOptions);
        render.ToImage(stream);
    }

    protected override void WritePage(WorksheetTransformerBase document, Stream stream, int pageNumber, CancellationToken cancellationToken = default)
    {
        RenderSheet(document.GetDocument(), pageNumber, stream);
        // The gzip step for Emz runs on the rendered sheet before ImageConverter.ConvertImage
        // receives the stream.
        if (GetConvertOptions().Format == ImageFileType.Emz)
        {
            GzipExtensions.CompressGzip(stream);
        }

        ImageConverter.ConvertImage(stream, GetConvertOptions());
    }

    private void RenderSheet(Aspose.Cells.Workbook workbook, int pageNumber, Stream stream)
    {
        var imageOptions = CreateImageOptions(workbook);
        // pageNumber is 1-based, so page 1 selects worksheet index 0.
        var worksheet = workbook.Worksheets[pageNumber - 1];
        // Blank rows and columns are deleted and all four margins set to 0.5 on the workbook
        // itself, so these changes remain for any later page rendered from it.
        worksheet.Cells.DeleteBlankRows();
        worksheet.Cells.DeleteBlankColumns();
        var pageSetup = worksheet.PageSetup;
        pageSetup.TopMargin = 0.5;
        pageSetup.LeftMargin = 0.5;
        pageSetup.RightMargin = 0.5;
        pageSetup.BottomMargin = 0.5;
        var render = new SheetRender(worksheet, imageOptions);
        try
        {
            // Only the first rendered page (index 0) of the worksheet is written, so each
            // pageNumber yields one image from one sheet.
            render.ToImage(0, stream);
        }
        catch (SystemException ex)
        {
            // A SystemException whose message equals one resource string is wrapped in a
            // GalnoRasConversionException with another resource message. Every other exception is
            // rethrown with its original stack trace.
            if (ex.Message == ResourceStrings.GetString(1061109579))
            {
                throw new GalnoRasConversionException(ResourceStrings.GetString(1061109523), ex);
            }

            throw;
        }
    }

    /// <summary>
    /// Adapts RenderSheet to the (workbook, stream, pageNumber) argument order of the
    /// SaveMultiFrameTiff callback.
    /// </summary>
    private void RenderPage(Aspose.Cells.Workbook workbook, Stream stream, int pageNumber) =>
        RenderSheet(workbook, pageNumber, stream);
}
