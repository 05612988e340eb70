/*
 * Document dictionary node that also implements xpm and links to other groups through GetFirst and
 * GetNext. It exposes its content, source, node, dictionary, attributes, array and IntegerValue2
 * index.
 */
using System.Collections.Generic;

internal interface IElementGroup : xpm, IObjectDictionary, IDocumentNode2, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode2>>, System.Collections.IEnumerable
{
    ContentObject GetContent();
    xpm GetSource();
    IElementGroup GetFirst();
    IElementGroup GetNext();
    IDocumentNode2 GetNode();
    IObjectDictionary GetDictionary();
    IObjectDictionary GetAttributes();
    PdfArray GetArray();
    IntegerValue2 GetIndex();
}
