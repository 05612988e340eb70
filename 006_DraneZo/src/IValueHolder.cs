/*
 * Holds a value, a default, and a settable list of IEquatableClone items.
 */
using System.Collections.Generic;
internal interface IValueHolder
{
object GetValue();
object GetDefault();
IList<IEquatableClone> GetItems();
void SetItems(IList<IEquatableClone> items);
}
