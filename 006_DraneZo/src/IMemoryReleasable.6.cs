/// <summary>
/// Lets an object release memory it holds through a single FreeMemory call.
/// </summary>
internal interface IMemoryReleasable
{
    void FreeMemory();
}
