/*
 * Single Flush method for types that can be flushed on demand.
 */
#pragma warning disable
internal interface IFlushable4
{
    void Flush();
}
