/// <summary>
/// Produces a T; covariant, so a producer of a derived type converts to one of its base.
/// </summary>
internal interface IProducer<out T>
{
T Produce();
}
