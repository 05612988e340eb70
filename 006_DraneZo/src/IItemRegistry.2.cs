/// <summary>
/// Declares handler registration keyed by either an integer or a string.
/// </summary>
internal interface IItemRegistry
{
    void Register(int key, ItemHandler handler);
    void Register(string key, ItemHandler handler);
}
