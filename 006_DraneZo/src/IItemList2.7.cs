/*
 * Item list with an owner, a parent and a replaceable list of equatable items.
 */
using System.Collections.Generic;

internal interface IItemList2
{
    object GetOwner();

    object GetParent();

    IList<IEquatableOwner> GetItems();

    void SetItems(IList<IEquatableOwner> items);
}
