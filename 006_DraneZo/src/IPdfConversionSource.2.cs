/*
 * Supplies the target PdfFormat, the Document, the PdfFormatConversionOptions and two flags. It
 * also supplies resource, font, image, color, page and structure sets.
 */
using DraneZo;

internal interface IPdfConversionSource
{
    PdfFormat GetTargetFormat();

    Document GetDocument();

    bool IsOptimized();

    bool IsEmbedded();

    sfw GetResourceSet();

    PdfFormatConversionOptions GetConversionOptions();

    jwc GetFontSet();

    IStyleApplier2 GetImageSet();

    IFlagSet GetColorSet();

    ulj GetPageSet();

    vyh GetStructureSet();
}
