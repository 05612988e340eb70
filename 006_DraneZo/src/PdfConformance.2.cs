/// <summary>
/// PDF output levels: version 1.5, PDF/A-1a and PDF/A-1b, valued 0 to 2.
/// </summary>
internal enum PdfConformance
{
    Pdf15,
    PdfA1a,
    PdfA1b
}
