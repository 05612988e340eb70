/// <summary>
/// Single-method contract that asks the implementer to free memory.
/// </summary>
internal interface IMemoryReleaser
{
    void FreeMemory();
}
