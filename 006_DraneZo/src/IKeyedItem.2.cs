/// <summary>
/// DOM element that carries a settable key, a message and its own ToString.
/// </summary>
internal interface IKeyedItem : IDomElement {
    string Key();
    string Message();
    void SetKey(string key);
    string ToString();
}
