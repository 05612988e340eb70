/// <summary>
/// Contract for objects that support a single parameterless Abort call.
/// </summary>
internal interface IAbortable
{
	void Abort();
}
