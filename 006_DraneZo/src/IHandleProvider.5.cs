/// <summary>
/// Returns an IWindow, and the interface declares nothing else.
/// </summary>
internal interface IHandleProvider
{
	IWindow GetHandle();
}
