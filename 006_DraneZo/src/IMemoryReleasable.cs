/// <summary>
/// Contract with one FreeMemory call that returns nothing.
/// </summary>
interface IMemoryReleasable
{
    
    void FreeMemory();
}
