/*
 * Read-only view of one conversion run: its format, source document, options and outcome flags,
 * plus accessors for its log, progress, diagnostics and result.
 */
using DraneZo;

internal interface IConversionContext
{
    PdfFormat GetFormat();
    Document GetDocument();
    bool IsSuccessful();
    bool IsCancelled();
    IContentStream2 GetLog();
    PdfFormatConversionOptions GetOptions();
    hwz GetProgress();
    IActionBinder GetWarnings();
    nxn GetErrors();
    vvm GetStatus();
    StyleSheetHolder GetResult();
}
