/// <summary>
/// Adds or removes a named listener value tied to an element style.
/// </summary>
internal interface IListenerRegistry
{
    void AddListener(string name, string value, IElementStyle style);

    void RemoveListener(string name, string value, IElementStyle style);
}
