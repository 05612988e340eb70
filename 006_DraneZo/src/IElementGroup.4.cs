/*
 * Enumerable, string-keyed node dictionary that also hands out ten separate Attribute2 sets, for
 * attributes, children, styles, events, meta, links, refs, tags, bindings and filters, and deletes
 * entries by key.
 */
using System.Collections;
using System.Collections.Generic;
internal interface IElementGroup : IPdfDictionary2, IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>, IEnumerable
{
    Attribute2 GetAttributeSet();
    Attribute2 GetChildSet();
    Attribute2 GetStyleSet();
    Attribute2 GetEventSet();
    Attribute2 GetMetaSet();
    Attribute2 GetLinkSet();
    Attribute2 GetRefSet();
    Attribute2 GetTagSet();
    Attribute2 GetBindingSet();
    Attribute2 GetFilterSet();
    void Delete(string key);
}
