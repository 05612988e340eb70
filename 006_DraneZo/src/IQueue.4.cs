/// <summary>
/// Declares a queue with a capacity, enqueue, dequeue, peek and push operations, and full and empty
/// checks.
/// </summary>
internal interface IQueue<T>
{
    bool IsEmpty();

    T Dequeue();

    bool IsFull();

    T Peek();

    int GetCount();

    int GetCapacity();

    void Clear();

    void Enqueue(T item);

    void Push(T item);
}
