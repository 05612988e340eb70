/// <summary>
/// Registers and unregisters boj items, with no query for registered items.
/// </summary>
internal interface IObserver
{
    void Register(boj item);
    void Unregister(boj item);
}
