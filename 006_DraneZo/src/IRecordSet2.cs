/*
 * Collection of header providers that can be listed and extended one item at a time.
 */
using System.Collections.Generic;

internal interface IRecordSet2
{
    List<IHeaderProvider> GetItems();
    void AddItem(IHeaderProvider item);
}
