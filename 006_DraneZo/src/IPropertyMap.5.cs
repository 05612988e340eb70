/*
 * Provides a name, an options getter, object-keyed item get/set, and whole-dictionary metadata
 * get/set.
 */
using System.Collections.Generic;

internal interface IPropertyMap
{
    string GetName();

    DocumentOptions GetOptions();

    void SetMetadata(Dictionary<object, object> metadata);

    void SetItem(object key, object value);

    Dictionary<object, object> GetMetadata();

    object GetItem(object key);
}
