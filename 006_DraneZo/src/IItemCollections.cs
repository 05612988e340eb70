/*
 * Get and set pairs for two read-only lists, one for each item type.
 */
using System.Collections.Generic;

interface IItemCollections {
    IReadOnlyList<ItemA> GetPrimary();

    void SetPrimary(IReadOnlyList<ItemA> items);

    IReadOnlyList<ItemB> GetSecondary();

    void SetSecondary(IReadOnlyList<ItemB> items);
}
