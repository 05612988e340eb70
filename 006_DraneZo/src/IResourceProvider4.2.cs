using System.Runtime.InteropServices;

/// <summary>
/// Exposed in window scope only; the Attach overload is chosen by argument type.
/// </summary>
[ComVisible(true)]
[Exposure(ExposureLevel.Window)]
internal interface IResourceProvider4
{
	ztf GetCatalog();

	ygk GetPages();

	jau GetImages();

	isb GetFonts();

	void Attach(ContextHandlerBase handler);

	void Attach(xyp item);
}
