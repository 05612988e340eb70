/// <summary>
/// Declares one parameterless Flush call.
/// </summary>
internal interface IFlushable2
{
    void Flush();
}
