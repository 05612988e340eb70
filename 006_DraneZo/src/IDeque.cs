using DraneZo.LogicalStructure;

/// <summary>
/// Bounded by GetCapacity, so check IsFull before AddFirst or AddLast.
/// </summary>
internal interface IDeque<T0> {
    bool IsEmpty();

    T0 PeekFirst();

    bool IsFull();

    T0 PeekLast();

    int GetCount();

    int GetCapacity();

    void Clear();

    void AddFirst(T0 p0);

    void AddLast(T0 p0);
}
