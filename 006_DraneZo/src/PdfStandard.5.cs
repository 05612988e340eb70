/// <summary>
/// Three targets numbered 0 to 2: Pdf15, PdfA1a and PdfA1b.
/// </summary>
internal enum PdfStandard
{
  Pdf15,
  PdfA1a,
  PdfA1b,
}
