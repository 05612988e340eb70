/*
 * Declares a field collection that is itself a field, enumerable over fields, indexed and
 * removable by name, and exportable as an array.
 */
using System.Collections.Generic;
internal interface IXmpMetadataCollection : IXmpMetadataField, IXmlNodeStore, IItemList4, System.Collections.Generic.IEnumerable<IXmpMetadataField>, System.Collections.IEnumerable {
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpMetadataField this[string fieldName] {
        get;
    }
    DraneZo.XmpField[] GetFields();
    void Remove(string fieldName);
}
