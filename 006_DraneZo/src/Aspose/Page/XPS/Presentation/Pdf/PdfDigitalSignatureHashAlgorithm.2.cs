namespace Aspose.Page.XPS.Presentation.Pdf
{
	/// <summary>
	/// Specifies hash algorithm.
	/// </summary>
	internal enum PdfDigitalSignatureHashAlgorithm
	{
		/// <summary>
		/// Sha1
		/// </summary>
		Sha1,
		/// <summary>
		/// Sha256
		/// </summary>
		Sha256,
		/// <summary>
		/// Sha384
		/// </summary>
		Sha384,
		/// <summary>
		/// Sha512
		/// </summary>
		Sha512,
		/// <summary>
		/// MD5
		/// </summary>
		Md5
	}
}
