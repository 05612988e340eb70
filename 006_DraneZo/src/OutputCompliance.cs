/// <summary>
/// Output compliance targets; Pdf15 is the zero value and so the default.
/// </summary>
internal enum OutputCompliance
{
    Pdf15,
    PdfA1a,
    PdfA1b
}
