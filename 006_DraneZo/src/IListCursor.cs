/// <summary>
/// Minimal generic cursor with an emptiness check, a peek at the current value, and clear.
/// </summary>
internal interface IListCursor<T>
{
    bool IsEmpty();
    T Peek();
    void Clear();
}
