/// <summary>
/// Central access point with one getter for each service area and a Register method for adding a
/// jbi service.
/// </summary>
internal interface IDocumentServices
{
	kqy GetFonts();

	bgy GetImages();

	xom GetStyles();

	bxh GetPages();

	rle GetMetadata();

	ljv GetSettings();

	void Register(jbi service);
}
