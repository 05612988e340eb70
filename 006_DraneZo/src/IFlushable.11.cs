/// <summary>
/// Anything that can be told to flush through one parameterless call.
/// </summary>
internal interface IFlushable
{
    void Flush();
}
