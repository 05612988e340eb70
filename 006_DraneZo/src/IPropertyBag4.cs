/*
 * Keyed property store with an owner: load a whole dictionary, store or fetch single object keys,
 * and take a dictionary snapshot.
 */
using System.Collections.Generic;

internal interface IPropertyBag4
{
    string Key();

    lwg Owner();

    void Load(Dictionary<object, object> values);

    void Store(object key, object value);

    Dictionary<object, object> Snapshot();

    object Fetch(object key);
}
