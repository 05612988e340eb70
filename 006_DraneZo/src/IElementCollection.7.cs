/*
 * Accepts hxp elements one at a time and returns the items as a list of IDistanceProvider.
 */
using System.Collections.Generic;

internal interface IElementCollection
{
    void Add(hxp element);

    List<IDistanceProvider> GetItems();
}
