/// <summary>
/// Single parameterless Flush method with no result.
/// </summary>
internal interface IFlushable7
{
    void Flush();
}
