/*
 * Renders spreadsheet preview pages with Aspose.Cells. The constructor turns the preview options
 * into one ImageOrPrintOptions and keeps the workbook. It sets a desired size only when one is
 * given, maps the preview format to an image type, and applies resolution and the data-area
 * setting only when the options are spreadsheet-specific.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.Spreadsheet;

internal sealed class SpreadsheetImageRenderer : PreviewRendererBase
{
    private readonly ImageOrPrintOptions imageOptions;

    private readonly Workbook workbook;

    public SpreadsheetImageRenderer(GalnoRas.Watermark.Options.PreviewOptions s, Workbook x)
      : base(s)
    {
        workbook = x;
        imageOptions = new ImageOrPrintOptions();
        // Without a desired size the library's own page size is used, because no size is set.
        if (HasDesiredSize())
        {
            imageOptions.SetDesiredSize(GetOptions().Width, GetOptions().Height);
        }

        // Any format other than BMP, PNG or JPEG throws here, before the spreadsheet-specific
        // settings are read.
        switch (GetOptions().PreviewFormat)
        {
            default:
                throw new System.ArgumentOutOfRangeException();
            case PreviewOptions.PreviewFormats.BMP:
                imageOptions.ImageType = Aspose.Cells.Drawing.ImageType.Bmp;
                break;
            case PreviewOptions.PreviewFormats.PNG:
                imageOptions.ImageType = Aspose.Cells.Drawing.ImageType.Png;
                break;
            case PreviewOptions.PreviewFormats.JPEG:
                imageOptions.ImageType = Aspose.Cells.Drawing.ImageType.Jpeg;
                break;
        }

        // One resolution value sets both axes, and OnlyDataArea becomes OnePagePerSheet.
        if (s is SpreadsheetPreviewOptions spreadsheetPreviewOptions)
        {
            imageOptions.HorizontalResolution = spreadsheetPreviewOptions.Resolution;
            imageOptions.VerticalResolution = spreadsheetPreviewOptions.Resolution;
            imageOptions.OnePagePerSheet = spreadsheetPreviewOptions.OnlyDataArea;
        }
    }
}
