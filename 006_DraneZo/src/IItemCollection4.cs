/// <summary>
/// Collection of lep items that is itself an lep, an XML node adapter and an attribute list. Items
/// are read by name through an indexer exposed under the name Items, and they can be listed as an
/// xgc array or removed by name.
/// </summary>
internal interface IItemCollection4 : lep, IXmlNodeAdapter, IAttributeList, System.Collections.Generic.IEnumerable<lep>, System.Collections.IEnumerable {
    [System.Runtime.CompilerServices.IndexerName("Items")]
    lep this[string name] {
        get;
    }
    xgc[] GetItemArray();
    void RemoveItem(string name);
}
