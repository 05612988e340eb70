/// <summary>
/// Mirrors PdfConformanceLevel's names and values: Pdf15, PdfA1a and PdfA1b, numbered zero to two.
/// </summary>
internal enum PdfStandardLevel
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}
