/*
 * Property bag with a key, a value type, single-entry get and set, and whole-dictionary get and
 * replace.
 */
using System.Collections.Generic;

internal interface IPropertyBag
{
    string GetKey();
    ifd GetValueType();
    void SetEntries(Dictionary<object, object> entries);
    void SetValue(object key, object value);
    Dictionary<object, object> GetEntries();
    object GetValue(object key);
}
