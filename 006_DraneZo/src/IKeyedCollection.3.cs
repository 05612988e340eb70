/*
 * A keyed collection that enumerates pairs of string keys and IStyleContext2 values, with key and
 * value selections and checks for empty and sealed states.
 */
using System.Collections.Generic;

internal interface IKeyedCollection
    : PdfDictionary, IStyleContext2, IDocumentNode, IEnumerable<KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable
{
    IStringSource GetItemMap();

    IStyleContext2 Find();

    ISelectable Keys();

    ISelectable Values();

    bool IsEmpty();

    bool IsSealed();

    LayerRef GetNode();
}
