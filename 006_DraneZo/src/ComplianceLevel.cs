/// <summary>
/// Selects PDF 1.5, PDF/A-1a or PDF/A-1b as the output target, numbered 0 to 2.
/// </summary>
internal enum ComplianceLevel : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}
