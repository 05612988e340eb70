/*
 * Document dictionary that enumerates as string keys paired with IDocumentNode values. It adds
 * getters for a layout node, an IPdfDictionary of values, and an hlm of entries.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap2 : IPdfDictionary2, IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>, IEnumerable
{
    ITextNode GetLayout();

    IPdfDictionary GetValues2();

    hlm GetEntries();
}
