/*
 * Enumerates Item2 outline entries.
 */
using System.Collections.Generic;

internal interface IOutlineSource
{
    System.Collections.Generic.IEnumerable<Item2> GetItems();
}
