/// <summary>
/// CreateContext yields the IDisposable context that both Render overloads take, along with
/// options, a cancellation token and qoe pages, with fub sources in one of them.
/// </summary>
internal interface IRenderer
{
	System.IDisposable CreateContext();
	void Render(System.IDisposable context, fvr options, System.Threading.CancellationToken cancellationToken, qoe[] pages);
	void Render(System.IDisposable context, fvr options, System.Threading.CancellationToken cancellationToken, fub[] sources, qoe[] pages);
}
