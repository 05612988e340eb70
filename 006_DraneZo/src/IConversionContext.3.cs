/// <summary>
/// Conversion state accessor returning the PdfFormat, Document, validity and lock flags, settings,
/// conversion options, font mapper, report, watermark, OCR engine and page style.
/// </summary>
internal interface IConversionContext
{
    DraneZo.PdfFormat GetFormat();

    DraneZo.Document GetDocument();

    bool IsValid();

    bool IsLocked();

    IDocumentCollection GetSettings();

    DraneZo.PdfFormatConversionOptions GetConversionOptions();

    FontMapper GetFontMapper();

    IShapeRenderer GetReport();

    IFlagSet2 GetWatermark();

    OcrEngine GetOcrEngine();

    PageStyle GetPageStyle();
}
