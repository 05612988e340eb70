/// <summary>
/// Contract for objects that can free the memory they hold through FreeMemory.
/// </summary>
internal interface IMemoryReleasable
{
	void FreeMemory();
}
