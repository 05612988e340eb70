/*
 * Returns a mutable List<aja> and also adds items one at a time.
 */
using System.Collections.Generic;

interface IItemCollection3
{
    List<aja> GetItems();
    void AddItem(aja p0);
}
