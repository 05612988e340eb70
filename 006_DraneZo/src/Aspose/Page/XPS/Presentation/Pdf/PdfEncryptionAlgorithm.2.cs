namespace Aspose.Page.XPS.Presentation.Pdf
{
	/// <summary>
	/// Specifies encryption algorithm.
	/// </summary>
	internal enum PdfEncryptionAlgorithm
	{
		/// <summary>
		/// Standard RC4 with 40 bit startup key.
		/// </summary>
		RC4_40,
		/// <summary>
		/// Standard RC4 with 128 bit startup key.
		/// </summary>
		RC4_128
	}
}
