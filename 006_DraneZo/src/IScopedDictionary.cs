/*
 * PDF dictionary that is also a style context, adding access to its root, schema, parent and child
 * dictionaries, a cursor and a record.
 */
using System.Collections.Generic;

internal interface IScopedDictionary : PdfDictionary, IStyleContext2, IDocumentNode, IEnumerable<KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable
{
    IStringSource GetRoot();

    IPropertyMap GetSchema();

    IScopedDictionary GetParent2();

    IScopedDictionary GetChild();

    IDocumentCore GetCursor();

    IBoundsValues GetRecord();
}
