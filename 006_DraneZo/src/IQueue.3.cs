/// <summary>
/// Minimal generic queue with an emptiness check, dequeue of the next item, and clear.
/// </summary>
internal interface IQueue<T> {
    bool IsEmpty();
    T Dequeue();
    void Clear();
}
