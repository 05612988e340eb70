/*
 * Conversion to images that always gives a .tiff extension and applies the Pdf document flags
 * before rendering.
 */
namespace DraneZo.LowCode
{
	public sealed class Tiff : PdfToImage
	{
		internal override string GetFileExtension()
		{
			return ".tiff";
		}

		public Tiff()
		{
		}

		internal override void ConfigureDocument(Document document)
		{
			document.ApplyDocumentFlags(DocumentFlags.Pdf);
		}
	}
}
