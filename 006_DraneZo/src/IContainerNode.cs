/*
 * Dictionary-like document node, enumerable as string-keyed IDocumentNode2 pairs, with accessors
 * for a name, properties, first and last IntegerValue2 indexes, header, entries, metadata and a
 * toggleable flag.
 */
using System.Collections.Generic;

internal interface IContainerNode : IObjectDictionary, IDocumentNode2, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode2>>, System.Collections.IEnumerable
{
    INamedValue GetName();
    pxf GetProperties();
    IntegerValue2 GetFirstIndex();
    hcu GetHeader();
    epg GetEntries();
    pmu GetMetadata();
    IntegerValue2 GetLastIndex();
    IToggleable3 GetFlag();
}
