/*
 * Object-to-object property store with a string key, a vif relation, and single or bulk get and
 * set.
 */
using System.Collections.Generic;

internal interface IPropertyStore
{
    string GetKey();

    vif GetRelation();

    void SetAll(Dictionary<object, object> properties);

    void Set(object name, object properties);

    Dictionary<object, object> GetAll();

    object Get(object key);
}
