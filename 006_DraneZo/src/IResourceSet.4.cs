/// <summary>
/// Exposes the set's ytl fonts and cji images as arrays.
/// </summary>
internal interface IResourceSet
{
    ytl[] GetFonts();
    cji[] GetImages();
}
