/*
 * Another enumerable, string-keyed map of PDF objects that exposes entries, names and numeric
 * metadata.
 */
using System.Collections.Generic;

internal interface IPdfMap : IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    INamedValue Owner();
    IEntryCollection Entries();
    IEntryCollection Names();
    INumericValue Metadata();
}
