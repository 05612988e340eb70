/// <summary>
/// Script host and item source that adds a generic GetValue and a GetItems accessor, both returning
/// object.
/// </summary>
interface IKeyedCollection : IScriptHost, IItemSource
{
    object GetValue<TKey, TValue>();
    object GetItems();
}
