/// <summary>
/// A single parameterless Flush method, with no return value.
/// </summary>
internal interface IFlushable5
{
    void Flush();
}
