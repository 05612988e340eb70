/// <summary>
/// Contract for objects that can be asked to release their memory.
/// </summary>
interface IMemoryReleasable {
    void FreeMemory();
}
