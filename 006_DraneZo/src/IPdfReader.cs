/// <summary>
/// Disposable IReaderBase extension that also exposes an IScaleCanvas.
/// </summary>
internal interface IPdfReader : IReaderBase, System.IDisposable
{
	IScaleCanvas GetCanvas();
}
