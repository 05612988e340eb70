/// <summary>
/// Single method that asks the implementer to free the memory it holds.
/// </summary>
interface IMemoryReleaser
{
    void FreeMemory();
}
