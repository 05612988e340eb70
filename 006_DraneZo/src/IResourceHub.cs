/// <summary>
/// Hub with six separate resource accessors, each returning its own collection type.
/// </summary>
interface IResourceHub
{
    mie GetFonts();

    IItemProvider GetImages();

    lov GetColorSpaces();

    IFontFactory3 GetPatterns();

    IItemCollector GetShadings();

    IFilterSource GetXObjects();
}
