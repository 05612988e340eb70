/// <summary>
/// Count, capacity and clearing for a buffer restricted to reference-type items.
/// </summary>
internal interface IRingBuffer<T> where T : class
{
    int GetCount();
    void SetCapacity(int capacity);
    void Clear();
}
