/*
 * Source with a value, a tag and a replaceable list of value holders.
 */
using System.Collections.Generic;

interface IValueSource2 {
    object GetValue();
    object GetTag();
    IList<IValueHolder> GetItems();
    void SetItems(IList<IValueHolder> items);
}
