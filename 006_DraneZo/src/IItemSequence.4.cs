/*
 * Works on lists of IPageContext through processing, containment checks and range extraction. The
 * first two also have a form that starts at an index, and TokenNode tokens can be named.
 */
using System.Collections.Generic;

internal interface IItemSequence : INode, IComparableNode
{
    List<IPageContext> ProcessItems(List<IPageContext> items);

    List<IPageContext> ProcessItemsFrom(List<IPageContext> items, int start);

    string GetItemName(TokenNode token);

    void SetItemName(TokenNode token, xlg name);

    bool ContainsAllItems(List<IPageContext> items);

    bool ContainsItemsFrom(List<IPageContext> items, int start);

    List<IPageContext> GetItemRange(List<IPageContext> items, int start, int count);
}
