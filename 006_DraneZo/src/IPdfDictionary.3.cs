/*
 * A string-keyed, enumerable map of PDF objects with copy and snapshot methods and an owner
 * lookup.
 */
using System.Collections.Generic;

internal interface IPdfDictionary : IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    INamedValue Owner();
    IAttributeMap2 Names();
    IPdfDictionary Copy();
    IPdfDictionary Snapshot();
    PageDictionary Trailer();
    ICurveSet Curves();
}
