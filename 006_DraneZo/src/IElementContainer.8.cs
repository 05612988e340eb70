/*
 * Page context that lists its children, its document elements (all of them or filtered by
 * ElementScope), and its resource owners.
 */
using System.Collections.Generic;

internal interface IElementContainer : IPageContext2
{
    List<IPageContext2> GetAllChildren();
    List<IDocumentElement> GetElements();
    List<IDocumentElement> GetElementsFiltered(ElementScope filter);
    List<IResourceOwner> GetResourceOwners();
}
