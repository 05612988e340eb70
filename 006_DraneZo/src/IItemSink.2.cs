/// <summary>
/// Contravariant in T, so a sink of SinkItem can stand in for a sink of any derived item type.
/// </summary>
internal interface IItemSink<in T> where T : SinkItem
{
    void Accept(T[] p0);
}
