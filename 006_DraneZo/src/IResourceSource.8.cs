/// <summary>
/// Supplies font and image collections.
/// </summary>
internal interface IResourceSource
{
    ckv GetFonts();

    nuk GetImages();
}
