/*
 * Pairs a key and a value with a replaceable list of IEquatableValue items.
 */
using System.Collections.Generic;

internal interface IItemCollection
{
    object GetKey();
    object GetValue();
    System.Collections.Generic.IList<IEquatableValue> GetItems();
    void SetItems(IList<IEquatableValue> items);
}
