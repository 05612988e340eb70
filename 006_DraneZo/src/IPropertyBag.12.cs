/*
 * Exposes a value, its default, and a replaceable list of ItemEntry entries.
 */
using System.Collections.Generic;

internal interface IPropertyBag
{
    object GetValue();
    object GetDefault();
    IList<ItemEntry> GetEntries();
    void SetEntries(IList<ItemEntry> entries);
}
