/*
 * Contract for a dictionary-style document object keyed by string, which also exposes stream
 * handles and a data cursor.
 */
using DraneZo;
using System.Collections.Generic;

interface IAttributeMap : PdfDictionary, IDocumentObject, IDomNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
    StreamHandle GetFirst();
    IDataCursor GetSecond();
    StreamHandle GetLast();
    void Add(StreamHandle handle);
}
