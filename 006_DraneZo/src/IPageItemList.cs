/*
 * Returns the pnn items as a read-only list.
 */
using System.Collections.Generic;
using System.Resources;
using DraneZo;

internal interface IPageItemList
{
    System.Collections.Generic.IReadOnlyList<pnn> GetItems();
}
