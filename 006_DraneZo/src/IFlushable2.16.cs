/// <summary>
/// Single parameterless Flush with no result.
/// </summary>
interface IFlushable2
{
    void Flush();
}
