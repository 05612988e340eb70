/*
 * Builds Aspose.Cells rendering options that render a workbook as SVG and emit a blank page when
 * there is nothing to print.
 */
using GalnoRas.Conversion.Options.Load;

using Aspose.Cells;

using GalnoRas.Conversion.Options.Convert;
using ImageOrPrintOptions = Aspose.Cells.Rendering.ImageOrPrintOptions;

internal sealed class SpreadsheetSvgOptionsBuilder : ImageConverterBase<Workbook, ImageOrPrintOptions>
{

    public SpreadsheetSvgOptionsBuilder(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    
    public override ImageOrPrintOptions CreateRenderOptions(Workbook image, ConvertOptions convertOptions)
    {
        var imageOptions = new ImageOrPrintOptions();
        imageOptions.SaveFormat = SaveFormat.Svg;
        imageOptions.OutputBlankPageWhenNothingToPrint = true;

        // One-page-per-sheet is copied only when the load options are spreadsheet load options;
        // otherwise the rendering default is kept.
        var spreadsheetOptions = LoadOptions as SpreadsheetLoadOptions;
        if (spreadsheetOptions != null)
        {
            imageOptions.OnePagePerSheet = spreadsheetOptions.OnePagePerSheet;
        }

        return imageOptions;
    }
}
