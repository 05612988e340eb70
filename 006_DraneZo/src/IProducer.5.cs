/// <summary>
/// A generic producer that exposes an IValueSlot of T through GetQueue.
/// </summary>
internal interface IProducer<T>
{
    IValueSlot<T> GetQueue();
}
