/// <summary>
/// Derives a string key for an item and exposes a qfs store.
/// </summary>
internal interface IKeyedSource {
    string GetKey(object item);
    qfs GetStore();
}
