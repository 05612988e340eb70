/// <summary>
/// Single call that asks an object to release the memory it holds.
/// </summary>
internal interface IMemoryReleasable
{
    void FreeMemory();
}
