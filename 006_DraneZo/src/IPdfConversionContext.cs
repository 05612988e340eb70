/*
 * State of a PDF format conversion: target format, document, options, profile, logger and output,
 * plus its converted and error flags.
 */
using DraneZo;
internal interface IPdfConversionContext
{
    PdfFormat Format();
    Document Document();
    bool IsConverted();
    IContentBuilder Options();
    bool HasErrors();
    PdfFormatConversionOptions ConversionOptions();
    ois Profile();
    IDocumentBuilder2 Settings();
    IToggleSettings Toggles();
    bzc Logger();
    cwb Output();
}
