/// <summary>
/// Returns arrays of PageImage and PageFont values.
/// </summary>
interface IPageResources
{
    PageImage[] GetImages();
    PageFont[] GetFonts();
}
