/// <summary>
/// Name-keyed lookup returning ILookupTables singly or in bulk, IRenderContext entries by name, and
/// a default.
/// </summary>
internal interface IItemLookup
{
    string[] GetNames();
    System.Collections.Generic.IEnumerable<ILookupTables> GetItems();
    ILookupTables GetItem(string name);
    IRenderContext GetDefault();
    System.Collections.Generic.List<IRenderContext> GetAll(string name);
}
