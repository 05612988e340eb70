/*
 * Declares a dictionary-like contract that also enumerates string-keyed IStyleContext2 pairs. It
 * offers GetFirst, GetNext, GetPrevious and GetLast accessors, and lookups of IStringSource by
 * key, index or font, where the Try variants report a miss through their bool result.
 */
using System.Collections.Generic;

internal interface AnnotationInfo : PdfDictionary, IStyleContext2, IDocumentNode, IEnumerable<KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable
{
    PdfDictionary GetFirst();
    PdfDictionary GetNext();
    PdfDictionary GetPrevious();
    PdfDictionary GetLast();
    PdfDictionary GetItem();
    PdfDictionary GetKeys();
    INodeList GetOwner();
    FontEntryMap<string, FontEntry> GetTable();
    IStringSource FindByKey(FontProgram key);
    IStringSource FindByIndex(IPageSource index);
    IStringSource FindByFont(FontResource font);
    bool TryFindByKey(FontProgram key, out IStringSource result);
    bool TryFindByIndex(IPageSource index, out IStringSource result);
}
