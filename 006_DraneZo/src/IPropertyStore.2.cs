/*
 * A key string, an ArgumentValue entry, and an object-to-object dictionary that can be read whole
 * or one key at a time.
 */
using System.Collections.Generic;

internal interface IPropertyStore
{
    string GetKey();

    ArgumentValue GetEntry();

    void SetItems(Dictionary<object, object> p0);

    void SetValue(object p0, object p1);

    Dictionary<object, object> GetItems();

    object GetValue(object p0);
}
