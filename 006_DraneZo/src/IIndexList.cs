/*
 * Returns a list of long indexes.
 */
using System.Collections.Generic;

internal interface IIndexList
{
    List<long> GetIndexes();
}
