/*
 * Named store of object keys and values that can be set one entry at a time or as a whole
 * dictionary, along with its settings.
 */
using System.Collections.Generic;

internal interface IDataBag
{
    string GetName();
    IBindingRequest GetSettings();
    void SetItems(System.Collections.Generic.Dictionary<object, object> items);
    void SetItem(object key, object value);
    System.Collections.Generic.Dictionary<object, object> GetItems();
    object GetItem(object key);
}
