/// <summary>
/// Page collection holder and page builder that also exposes its DraneZo.Resources.
/// </summary>
internal interface IResourceHolder2 : IPageCollectionHolder, IPageBuilder {
    DraneZo.Resources GetResources();
}
