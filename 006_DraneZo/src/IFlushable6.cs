/// <summary>
/// Declares Flush, which takes no arguments and returns nothing.
/// </summary>
internal interface IFlushable6
{
    void Flush();
}
