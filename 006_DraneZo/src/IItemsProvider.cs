/*
 * Returns a list of lln items from one accessor.
 */
using System.Collections.Generic;
internal interface IItemsProvider
{
    List<lln> Items();
}
