/// <summary>
/// Gives access to font, image, color, text, layout and cache services, and is configured through
/// Setup.
/// </summary>
internal interface IDocumentServices
{
    FontService GetFontService();
    ImageService GetImageService();
    ColorService GetColorService();
    TextService GetTextService();
    LayoutService GetLayoutService();
    CacheService GetCacheService();
    void Setup(ServiceConfiguration configuration);
}
