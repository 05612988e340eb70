/*
 * Extends IPageContext2 with child contexts, document nodes (optionally selected by a hav) and
 * page resources.
 */
using System.Collections.Generic;

internal interface IContainerNode2 : IPageContext2
{
    List<IPageContext2> GetChildren();

    List<IDocumentNode2> GetItems();

    List<IDocumentNode2> GetItems(hav arg0);

    List<IPageResources> GetPageResources();
}
