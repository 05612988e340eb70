/// <summary>
/// Bounded buffer contract with Enqueue and Push insertion, Peek, Dequeue, count, capacity, empty
/// and full checks, and Clear.
/// </summary>
internal interface ICollectionBuffer<T0>
{
    bool IsEmpty();

    T0 Peek();

    bool IsFull();

    T0 Dequeue();

    int Count();

    int Capacity();

    void Clear();

    void Enqueue(T0 item);

    void Push(T0 item);
}
