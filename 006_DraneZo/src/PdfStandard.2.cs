/// <summary>
/// PDF output standard choice: plain PDF 1.5, PDF/A-1a or PDF/A-1b.
/// </summary>
internal enum PdfStandard : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2
}
