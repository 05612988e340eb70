/// <summary>
/// Group node that gives access to a catalog's contents: string and index maps, objects both named
/// and listed, versioned entries, and one object chosen per drawing context.
/// </summary>
internal interface IDocumentCatalog : IGroupNode, INode
{
    NameIndexedMap<string, string> GetStringMap();
    NameIndexedMap<int, IItemList2> GetIndexMap();
    NameIndexedMap<string, CatalogObject> GetNamedObjects();
    System.Collections.Generic.List<CatalogObject> GetObjects();
    System.Collections.Generic.List<IVersionedItem> GetEntries();
    CatalogObject GetObject(IDrawingContext context);
}
