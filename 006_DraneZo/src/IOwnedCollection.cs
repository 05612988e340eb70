/*
 * Enumerable owned list of document objects that exposes a first and a second item.
 */
using System.Collections.Generic;

internal interface IOwnedCollection : IOwnedList, IDocumentObject, IEnumerable<IDocumentObject>, System.Collections.IEnumerable, IDomNode
{
    IDocumentObject2 GetFirstItem();
    uli GetSecondItem();
}
