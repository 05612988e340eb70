/*
 * Cloneable holder with a parent object and a replaceable IEquatableValue list.
 */
using System.Collections.Generic;

internal interface IItemHolder
{
    object Clone();

    object GetParent();

    IList<IEquatableValue> GetItems();

    void SetItems(IList<IEquatableValue> p0);
}
