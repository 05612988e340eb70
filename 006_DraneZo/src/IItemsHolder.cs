/*
 * Exposes an IList of ObservableBinding items through a single accessor method.
 */
using System.Collections.Generic;

interface IItemsHolder
{
    IList<ObservableBinding> GetItems();
}
