/// <summary>
/// Document model contract that exposes page geometry collections (page size, margin, bleed, crop
/// and trim boxes), dictionaries for resources, fonts, images, colors, metadata and template, and
/// node lists for the page tree, destinations and viewport. It has setters for action,
/// destinations, signature and fill. SetFillIndexed sets one fill at an integer index, SetScale
/// takes two doubles and SetScaleFrom takes an ftx instead. Invalidate and Refresh take no
/// arguments.
/// </summary>
internal interface IDocumentModel2
{
	ITimedResource GetTimedResource();

	IStyleMap GetInfo();

	IDoubleCollection GetPageSize();

	IDoubleCollection GetMargin();

	IDoubleCollection GetBleed();

	IDoubleCollection GetCropBox();

	IDoubleCollection GetTrimBox();

	IMutableDictionary GetResources();

	IPdfNode GetOutline();

	IVectorMetrics GetAnnotations();

	IMutableDictionary GetFonts();

	IAttributeSet GetContents();

	INodeList GetPageTree();

	IVectorMetrics GetForms();

	IAttributeNode GetAction();

	void SetAction(IAttributeNode action);

	INodeList GetDestinations();

	void SetDestinations(INodeList destinations);

	IMutableDictionary GetImages();

	IAttributeSet GetLinks();

	IMutableDictionary GetColors();

	IVectorMetrics GetFormats();

	ITextSource GetTextSource();

	IVectorMetrics GetLayers();

	IMutableDictionary GetMetadata();

	IStringValue GetSignature();

	void SetSignature(IStringValue signature);

	IStringValue GetStamp();

	IMutableDictionary GetTemplate();

	IVectorMetrics GetRendering();

	INodeList GetViewport();

	void SetFill(IMutableNode fill);

	void SetFillIndexed(int index, IMutableNode fill);

	void SetScale(double scaleX, double scaleY);

	void SetScaleFrom(ftx source);

	void Invalidate();

	void Refresh();
}
