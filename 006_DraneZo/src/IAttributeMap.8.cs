/*
 * Declares a map from string keys to PdfObject values that is enumerable as key-value pairs and
 * also extends toa, IAttributeMap4, PdfObject and IDocumentNode3. It adds clone and merge, plus
 * accessors for nodes, parent, keys, entries, schema and kind.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap : toa, IAttributeMap4, PdfObject, IDocumentNode3, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    IMutableText GetNodes();
    toa GetParent();
    IAttributeMap Clone3();
    IAttributeMap Merge();
    PdfObject GetValue();
    IAttributeMap4 GetKeys();
    IAttributeMap4 GetEntries();
    IItemList GetSchema();
    INumericValue GetKind();
}
