/// <summary>
/// Graphics provider that exposes a display surface and is disposable.
/// </summary>
internal interface IGraphicsSource : IGraphicsProvider, System.IDisposable
{
	IDisplaySurface Surface();
}
