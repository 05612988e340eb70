/*
 * A contract to look up an ms item by two strings or to list every item.
 */
using System.Collections.Generic;

internal interface IMetadataProvider
{
    ms GetMetadata(string p0, string p1);

    IList<ms> GetItems();
}
