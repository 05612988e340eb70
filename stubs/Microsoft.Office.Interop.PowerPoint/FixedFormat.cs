// Stand-in additions for PowerPoint's interop (COM, not served) used by 028_LorroRix's PDF
// conversion: the fixed-format export enums and PrintRange. Presentation.ExportAsFixedFormat (in
// Application.cs) copies the presentation's PDF (made by LibreOffice headless).
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpFixedFormatType
    {
        ppFixedFormatTypeXPS = 1,
        ppFixedFormatTypePDF = 2
    }

    public enum PpFixedFormatIntent
    {
        ppFixedFormatIntentScreen = 1,
        ppFixedFormatIntentPrint = 2
    }

    public enum PpPrintHandoutOrder
    {
        ppPrintHandoutVerticalFirst = 1,
        ppPrintHandoutHorizontalFirst = 2
    }

    public enum PpPrintOutputType
    {
        ppPrintOutputSlides = 1,
        ppPrintOutputNotesPages = 5,
        ppPrintOutputOutline = 6
    }

    public enum PpPrintRangeType
    {
        ppPrintAll = 1,
        ppPrintSelection = 2,
        ppPrintCurrent = 3,
        ppPrintSlideRange = 4
    }

    public class PrintRange
    {
        public int Start { get; set; }
        public int End { get; set; }
    }
}
