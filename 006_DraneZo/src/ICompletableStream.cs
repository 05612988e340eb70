/// <summary>
/// Adds a settable completed flag to a disposable layer that also supplies bounds.
/// </summary>
internal interface ICompletableStream : IBoundsSource, ILayer, System.IDisposable
{
	bool IsCompleted();
	void SetCompleted(bool value);
}
