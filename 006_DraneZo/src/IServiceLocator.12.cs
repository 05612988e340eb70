/// <summary>
/// Returns the resource loader, page, font and image sources, an item registry and a service scope.
/// </summary>
internal interface IServiceLocator
{
    IResourceLoader2 GetResourceLoader();
    IPageSource GetPageSource();
    IFontSource GetFontSource();
    IImageSource GetImageSource();
    IItemRegistry<ItemKey> GetRegistry();
    IServiceScope GetScope();
}
