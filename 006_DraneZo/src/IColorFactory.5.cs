/// <summary>
/// Builds aaou colors from a shape source or from a float with components, optionally with a
/// pattern, and loads catalogs by name.
/// </summary>
internal interface IColorFactory
{
    aaou CreateColor(IShapeSource source, IColorSpace colorSpace);

    aaou CreateColor(float value, bij components, IColorSpace colorSpace);

    aaou CreateColor(float value, bij components, IColorSpace colorSpace, kas pattern);

    mma GetCache();

    IResourceCatalog LoadCatalog(string[] names, bool strict);
}
