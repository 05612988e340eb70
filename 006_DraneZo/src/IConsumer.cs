/// <summary>
/// Contravariant consumer that processes an array of dual-stream items in one call.
/// </summary>
internal interface IConsumer<in T> where T : IDualStream
{
void ProcessItems(T[] items);
}
