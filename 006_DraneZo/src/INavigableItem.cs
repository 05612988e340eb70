/*
 * Navigable content node that also acts as a bound value and an indexed collection. It adds an
 * active state, access to the previous item, cloning, and its children as either an array or a
 * list.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INavigableItem
    :IBoundValue,
    IContentNode,
    PdfObject,
    IDocumentNode3,
    IIndexedCollection2

{
    bool IsActive();
    INavigableItem GetPrevious();
    INavigableItem Clone2();
    INavigableItem[] GetChildren();
    IList<INavigableItem> GetChildList();
}
