/// <summary>
/// Contravariant consumer that takes an array of IPointSource-derived items in a single Consume
/// call.
/// </summary>
internal interface IConsumer<in T> where T : IPointSource
{
    void Consume(T[] items);
}
