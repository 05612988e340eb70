/// <summary>
/// The single Flush method returns nothing to report failure.
/// </summary>
internal interface IFlushable
{
    //
    // Instance methods
    //
    void Flush();
}
