/// <summary>
/// Page source that also lists child page sources, document infos (with an overload taking an ldg
/// argument) and resource owners.
/// </summary>
internal interface IResourceCollection2 : IPdfPageSource
{
    System.Collections.Generic.List<IPdfPageSource> GetChildren();
    System.Collections.Generic.List<IDocumentInfo> GetItems();
    System.Collections.Generic.List<IDocumentInfo> GetItems(ldg filter);
    System.Collections.Generic.List<IResourceOwner> GetEntries();
}
