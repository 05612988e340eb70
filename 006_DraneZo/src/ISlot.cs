/// <summary>
/// Returns the current reference-type item and tests whether an item is contained.
/// </summary>
internal interface ISlot<T> where T : class
{
    T GetCurrent();
    bool Contains(T item);
}
