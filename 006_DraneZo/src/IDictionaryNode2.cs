/*
 * A dictionary node that can be enumerated as string-keyed PdfObject pairs. It has previous and
 * next IDictionaryNode2 links, plus region, entries, mapping and bounds.
 */
using System.Collections.Generic;

internal interface IDictionaryNode2 : IAttributeMap4, PdfObject, IDocumentNode3, IEnumerable<KeyValuePair<string, PdfObject>>
{

    INamedItem GetRegion();
    INamedNode GetEntries();
    IDictionaryNode2 GetPrevious();
    IDictionaryNode2 GetNext();
    IBoundValue GetMapping();
    IRectangle GetBounds();
}
