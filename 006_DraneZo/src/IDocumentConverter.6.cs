/// <summary>
/// Exposes the parts of a PDF format conversion: format, document, pages, options, source, target,
/// flags, context and result, plus linearized and optimized checks.
/// </summary>
internal interface IDocumentConverter
{
    DraneZo.PdfFormat GetFormat();

    DraneZo.Document GetDocument();

    bool IsLinearized();

    bool IsOptimized();

    IPageList GetPages();

    DraneZo.PdfFormatConversionOptions GetConversionOptions();

    rna GetSource();

    IRenderer4 GetTarget();

    IFlagSet GetFlags();

    dld GetContext();

    dgj GetResult();
}
