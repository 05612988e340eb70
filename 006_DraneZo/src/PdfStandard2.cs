/// <summary>
/// Output standards: plain PDF 1.5 at 0, then PDF/A-1a and PDF/A-1b.
/// </summary>
internal enum PdfStandard2 : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}
