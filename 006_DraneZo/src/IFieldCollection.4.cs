/*
 * Keyed node collection that enumerates as string-to-IDocumentNode pairs. It exposes its first
 * field and its field names, and a default that can be read or replaced.
 */
using System.Collections.Generic;

internal interface IFieldCollection : IPdfDictionary2, IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>
{
    IRecordStream GetFirstField();
    IElementNode2 GetFieldNames();
    IRecordStream GetDefault();
    void SetDefault(IRecordStream p0);
}
