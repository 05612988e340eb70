/// <summary>
/// Receives one callback, through OnDisposed, with no arguments.
/// </summary>
internal interface IDisposeNotifier
{
	void OnDisposed();
}
