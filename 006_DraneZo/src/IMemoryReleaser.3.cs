/// <summary>
/// A single call, FreeMemory, for releasing memory held by the implementer.
/// </summary>
internal interface IMemoryReleaser
{
	void FreeMemory();
}
