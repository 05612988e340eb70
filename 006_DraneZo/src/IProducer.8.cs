/// <summary>
/// Covariant producer: because T is out, an IProducer of a derived reference type converts to one
/// of its base type.
/// </summary>
internal interface IProducer<out T>
{
    T Produce();
}
