namespace Aspose.Page.XPS.Presentation.Pdf
{
	/// <summary>
	/// Specifies potential text compression in PDF document.
	/// </summary>
	internal enum PdfTextCompression
	{
		/// <summary>
		/// No text compression
		/// </summary>
		None,
		/// <summary>
		/// RLE text compression
		/// </summary>
		Rle,
		/// <summary>
		/// LZW text compression
		/// </summary>
		Lzw,
		/// <summary>
		/// Flate text compression using ZLib
		/// </summary>
		Flate
	}
}
