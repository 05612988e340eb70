/*
 * Groups a document's maps keyed by name, number and item, plus item and provider lists and a
 * lookup from an IListNode.
 */
using System.Collections.Generic;

internal interface IDocumentCollections : IAttributed, tvr
{
    AttributeMap<string, string> GetNameMap();
    AttributeMap<int, IItemGroup> GetNumberMap();
    AttributeMap<string, IRenderContext2> GetItemMap();
    List<IRenderContext2> GetItemList();
    List<IResourceProvider3> GetProviderList();
    IRenderContext2 FindItem(IListNode p0);
}
