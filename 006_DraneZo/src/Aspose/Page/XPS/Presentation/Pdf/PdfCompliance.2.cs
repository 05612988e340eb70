namespace Aspose.Page.XPS.Presentation.Pdf
{
	/// <summary>
	/// Specifies compliance with PDF specification
	/// </summary>
	internal enum PdfCompliance
	{
		/// <summary>
		/// PDF 1.5
		/// </summary>
		Pdf15,
		/// <summary>
		/// PDF/A1-a
		/// </summary>
		PdfA1a,
		/// <summary>
		/// PDF/A1-b
		/// </summary>
		PdfA1b
	}
}
