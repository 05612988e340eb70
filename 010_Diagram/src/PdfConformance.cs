/// <summary>
/// Three conformance levels, Pdf15 as zero, then PdfA1a and PdfA1b.
/// </summary>
internal enum PdfConformance
{
	Pdf15,
	PdfA1a,
	PdfA1b
}
