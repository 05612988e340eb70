/// <summary>
/// A single Flush method that takes no arguments and returns nothing.
/// </summary>
internal interface IFlushable
{
    void Flush();
}
