/*
 * Property bag keyed by object, with a label and a state; the whole dictionary can be replaced, or
 * single keys read and written.
 */
using System.Collections.Generic;
internal interface IPropertyBag
{
    string GetLabel();
    StateInfo GetState();
    void ReplaceAll(Dictionary<object, object> items);
    void SetItem(object key, object value);
    Dictionary<object, object> GetItems();
    object GetItem(object key);
}
