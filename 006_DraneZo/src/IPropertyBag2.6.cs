/*
 * Declares an enumerable property map of string keys to PdfObject values, with root, first, last,
 * next, previous and settings navigation, a node table, a lookup table and item access by context,
 * node or key.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyBag2 : IPropertyMap, PdfObject, PdfContext, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    IPropertyMap GetRoot();
    IPropertyMap GetFirst();
    IPropertyMap GetLast();
    IPropertyMap GetNext();
    IPropertyMap GetPrevious();
    IPropertyMap GetSettings();
    INodeList2 GetTable();
    LookupTable<string, LookupEntry> GetLookup();
    ITextValue GetItem(IRenderContext2 context);
    ITextValue GetItem(IDomNode2 node);
    ITextValue GetItem(ItemKey key);
    /// <summary>
    /// The Try forms return whether an item was found and pass it out; only the context and node
    /// keys have them, while ItemKey lookups use GetItem alone.
    /// </summary>
    bool TryGetItem(IRenderContext2 context, out ITextValue item);
    bool TryGetItem(IDomNode2 node, out ITextValue item);
}
