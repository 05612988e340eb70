/*
 * Converts one spreadsheet file to a PDF with Aspose.Cells. The license is applied once per
 * process, on the first export. The workbook is then loaded, each sheet gets the requested paper
 * size and orientation, and the result is saved under the output name.
 */
using Aspose.Cells;
using System;
using ZalvaNo.Mpd;

internal static class WorkbookExporter
{
    /// <summary>
    /// Lazy makes SetLicense run only once across calls; if it throws, Lazy caches that exception
    /// and rethrows it on every later export.
    /// </summary>
    private static Lazy<bool> _doLicenseSet = new Lazy<bool>(() =>
    {
        new License().SetLicense(TextStreamFactory.GetTextStream());
        return true;
    });

    internal static void ExportWorkbook(ConvertArgs convArgs, string spreadsheetFile, string pdfFileName)
    {
        if (!_doLicenseSet.Value)
            throw new InvalidOperationException("License not set!");

        var workbook = new Workbook(spreadsheetFile);

        ConfigPageSetup(convArgs, workbook);

        workbook.Save(pdfFileName);
    }

    private static void ConfigPageSetup(ConvertArgs convArgs, Workbook workbook)
    {
        // A null setup, or Letter with Portrait, leaves every sheet with the page settings stored
        // in the file.
        if (convArgs.PageSetup == null ||
            convArgs.PageSetup.PaperSize == PaperSize.Letter && convArgs.PageSetup.PageOrientation == PageOrientation.Portrait)
            return;

        // For example, A4 with Landscape sets PaperA4 and Landscape on each worksheet.
        foreach (Worksheet sheet in workbook.Worksheets)
        {
            sheet.PageSetup.PaperSize = ToAsposePaperSize(convArgs.PageSetup.PaperSize);
            sheet.PageSetup.Orientation = ToAsposeOrientationType(convArgs.PageSetup.PageOrientation);
        }
    }

    private static PaperSizeType ToAsposePaperSize(PaperSize paperSize)
    {
        // Values outside the listed cases fall to default and map to Letter.
        switch (paperSize)
        {
            case PaperSize.Tabloid:
                return PaperSizeType.PaperTabloid;
            default:
            case PaperSize.Letter:
                return PaperSizeType.PaperLetter;
            case PaperSize.Legal:
                return PaperSizeType.PaperLegal;
            case PaperSize.Executive:
                return PaperSizeType.PaperExecutive;
            case PaperSize.A3:
                return PaperSizeType.PaperA3;
            case PaperSize.A4:
                return PaperSizeType.PaperA4;
            case PaperSize.B4:
                return PaperSizeType.PaperB4;
            case PaperSize.B5:
                return PaperSizeType.PaperB5;
        }
    }

    private static PageOrientationType ToAsposeOrientationType(PageOrientation paperOrientation)
    {
        // Unknown orientations map to Portrait.
        switch (paperOrientation)
        {
            default:
            case PageOrientation.Portrait:
                return PageOrientationType.Portrait;
            case PageOrientation.Landscape:
                return PageOrientationType.Landscape;
        }
    }
}
