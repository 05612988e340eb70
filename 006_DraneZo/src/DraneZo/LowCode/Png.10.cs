using DraneZo.Devices;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Exports pdf document to .png images.
	/// </summary>
	public sealed class Png : PdfToImage
	{
		internal override string GetFileExtension() { return ".png"; }

		/// <summary>
		/// Replaces the base DocumentFormat.Image setting for PNG output.
		/// </summary>
		internal override void SetDocumentFormat(Document document)
		{
			document.SetFormat(DocumentFormat.Png);
		}
	}
}
