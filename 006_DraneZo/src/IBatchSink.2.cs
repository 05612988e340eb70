/// <summary>
/// Consumes an array of items in one call; the contravariant T lets a sink for a base property
/// source accept more derived item types.
/// </summary>
internal interface IBatchSink<in T> where T : IPropertySource
{
    void Consume(T[] items);
}
