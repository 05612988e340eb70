/// <summary>
/// Gives access to the BrowsingContext serving as page source and to the ResourceLoader.
/// </summary>
internal interface IResourceProvider5 {
    BrowsingContext GetPageSource();
    ResourceLoader GetResources();
}
