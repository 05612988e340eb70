/*
 * Makes the shared PDF-to-image conversion produce TIFF by supplying the file extension and the
 * Tiff processing level.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents TIFF converter.
	/// </summary>
	public sealed class Tiff : PdfToImage
	{
		internal override string GetFileExtension() => ResourceStrings.GetString(936662344);

		internal override void ConfigureDocument(Document document) => document.SetProcessingLevel(ProcessingLevel.Tiff);
	}
}
