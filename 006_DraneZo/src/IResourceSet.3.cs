/// <summary>
/// Font and image collections, each with a matching Has check.
/// </summary>
internal interface IResourceSet
{
    abo Fonts();

    ttq Images();

    bool HasFonts();

    bool HasImages();
}
