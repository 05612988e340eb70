/// <summary>
/// PDF 1.5, PDF/A-1a or PDF/A-1b, numbered in that order from 0.
/// </summary>
internal enum PdfStandard
{
	Pdf15,
	PdfA1a,
	PdfA1b
}
