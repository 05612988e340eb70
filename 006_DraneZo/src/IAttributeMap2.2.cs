/*
 * Name-to-node map that is itself a node, enumerable as string-keyed pairs, with tree position,
 * emptiness, read-only and owner queries.
 */
using System.Collections.Generic;
internal interface IAttributeMap2 : INameValueMap, INode2, IDocumentContext, IEnumerable<KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
    INamedValue Snapshot();
    INode2 Parent3();
    IFlag FirstChild();
    IFlag LastChild();
    bool IsEmpty();
    bool IsReadOnly2();
    IDataProcessor Owner();
}
