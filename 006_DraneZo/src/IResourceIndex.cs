/// <summary>
/// Lists glyph codes, either all or by name, and returns the catalog and per-code item info.
/// </summary>
internal interface IResourceIndex
{
    ICatalogIndex GetCatalog();
    GlyphCode[] GetAllItems();
    GlyphCode[] GetItemsByName(string name);
    IItemInfo GetItemInfo(GlyphCode code);
}
