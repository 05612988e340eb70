/// <summary>
/// Conformance choices PDF 1.5, PDF/A-1a and PDF/A-1b, with Pdf15 as zero.
/// </summary>
internal enum PdfConformanceLevel
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}
