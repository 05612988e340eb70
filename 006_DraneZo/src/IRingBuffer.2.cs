/// <summary>
/// Items can be pushed at either end; GetFirst and GetLast read those ends.
/// </summary>
internal interface IRingBuffer<T>
{
    bool IsEmpty();
    T GetFirst();
    bool IsFull();
    T GetLast();
    int GetCount();
    int GetCapacity();
    void Clear();
    void PushFront(T item);
    void PushBack(T item);
}
