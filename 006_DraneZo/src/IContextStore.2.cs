/// <summary>
/// Named store whose items are keyed by object. Items can be set one at a time or replaced as a
/// whole dictionary, and the store also exposes DocOptions.
/// </summary>
internal interface IContextStore
{
    string GetName();

    DocOptions GetOptions();

    void SetItems(global::System.Collections.Generic.Dictionary<object, object> items);

    void SetItem(object key, object value);

    global::System.Collections.Generic.Dictionary<object, object> GetItems();

    object GetItem(object key);
}
