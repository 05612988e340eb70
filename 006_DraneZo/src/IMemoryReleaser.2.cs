/// <summary>
/// Declares a single FreeMemory operation with no arguments.
/// </summary>
internal interface IMemoryReleaser
{
    void FreeMemory();
}
