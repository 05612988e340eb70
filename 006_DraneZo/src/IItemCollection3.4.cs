/*
 * Enumerable collection of item nodes with first, last, next and previous navigation and an
 * emptiness check.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection3 : IItemSource<ItemNode>, IEnumerable<ItemNode>, IEnumerable
{
    ItemNode GetFirst();
    ItemNode GetLast();
    ItemNode GetNext();
    ItemNode GetPrevious();
    bool IsEmpty();
}
