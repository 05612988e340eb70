/// <summary>
/// Generic stack contract with push, pop and peek, plus emptiness, fullness, count and capacity
/// queries.
/// </summary>
internal interface IDataStack<T>
{
    bool IsEmpty();
    T Peek();
    bool IsFull();
    T Pop();
    int GetCount();
    int GetCapacity();
    void Clear();
    void Push(T item);
    void Add(T item);
}
