/// <summary>
/// Declares a generic buffer with push, enqueue, peek, pop, counting and clearing.
/// </summary>
internal interface IBuffer<T>
{
    bool IsEmpty();
    T Peek();
    bool HasNext();
    T Pop();
    int GetCapacity();
    int GetCount();
    void Clear();
    void Push(T item);
    void Enqueue(T item);
}
