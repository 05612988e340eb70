/// <summary>
/// Loads a DjVu source by reading the source stream as an image and casting it to DjvuImage;
/// anything else throws InvalidCastException. Document info and page count are read from the loaded
/// document through GetDocument, with page count equal to the number of pages.
/// </summary>
internal sealed class DjvuDocumentLoader : LoadedDocument<SelneNo.FileFormats.Djvu.DjvuImage>
{
	internal DjvuDocumentLoader(ConvertRequestBuilder request)
		: base(request, new ConverterRegistry())
	{
	}
	internal DjvuDocumentLoader(ConvertRequestBuilder request, LoadSettings settings)
		: base(request, settings)
	{
	}
	public override void LoadDocument()
	{
		document = (SelneNo.FileFormats.Djvu.DjvuImage)DocumentLoader2.LoadImage(GetSourceStream());
	}
	public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo()
	{
		return new GalnoRas.Conversion.Contracts.DjVuDocumentInfo(GetDocument(), GetFileType(), GetFileSize());
	}
	public override int GetPageCount2()
	{
		return GetDocument().Pages.Length;
	}
}
