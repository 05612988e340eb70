/// <summary>
/// Selects a conformance target among Pdf15, PdfA1a and PdfA1b; Pdf15 is the zero default.
/// </summary>
internal enum PdfConformance
{
	Pdf15 = 0,
	PdfA1a = 1,
	PdfA1b = 2
}
