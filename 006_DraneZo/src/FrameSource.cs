/// <summary>
/// Disposable source whose Frame method returns an IByteValue.
/// </summary>
internal interface FrameSource : System.IDisposable
{
	IByteValue Frame();
}
