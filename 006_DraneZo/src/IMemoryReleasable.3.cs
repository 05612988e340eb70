/// <summary>
/// Single call that frees memory held by the implementer.
/// </summary>
internal interface IMemoryReleasable
{
    void FreeMemory();
}
