/// <summary>
/// Queue of items that can also be pushed at the front, with count, capacity, full and empty
/// checks.
/// </summary>
internal interface IDeque<T0>
{
  bool IsEmpty();
  T0 Peek();
  bool IsFull();
  T0 Dequeue();
  int GetCount();
  int GetCapacity();
  void Clear();
  void Enqueue(T0 item);
  void PushFront(T0 item);
}
