/*
 * Contract for objects that release memory on request through FreeMemory.
 */
#pragma warning disable 1591
internal interface IMemoryFreeable
{
	void FreeMemory();
}
