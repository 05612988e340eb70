/*
 * Read-only accessors for a PDF conversion's format, document, options, validity and completion
 * state, report, logger, resources, fonts and images.
 */
using DraneZo;

interface GlyphEncoder
{
    PdfFormat Format();
    Document Document();
    bool IsValid();
    bool IsComplete();
    IGraphicsPath Graphics();
    PdfFormatConversionOptions ConversionOptions();
    xlf Report();
    aaav Logger();
    IFlagHolder Resources();
    zyi Fonts();
    bfo Images();
}
