/*
 * Supplies a PDF conversion with its target format, source document, options, progress, warnings,
 * streams and settings, plus checks for whether conversion can run and is valid.
 */
using DraneZo;

internal interface IPdfConversionHost
{
    PdfFormat GetFormat();
    Document GetSourceDocument();
    bool CanConvert();
    bool IsValid();
    IDocumentPages GetLogger();
    PdfFormatConversionOptions GetConversionOptions();
    IProgressSink GetProgress();
    IRenderer2 GetTempFolder();
    IWarningList GetWarnings();
    IStreamList GetStreams();
    ISettings GetSettings();
}
