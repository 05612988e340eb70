/// <summary>
/// Provides resources per HTTP session and exposes options, a catalog and a color space.
/// </summary>
internal interface IResourceProvider
{
	IRenderContext GetResource(HttpSession A_0, ushort A_1, string A_2);

	ResourceOptions GetOptions();

	IStreamSource GetCatalog();

	ColorSpaceInfo GetColorSpace();
}
