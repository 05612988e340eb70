/*
 * Creates a dew context and starts work on a page with resolution, zoom and cancellation token,
 * returning a session scope.
 */
using System.Threading;

internal interface ITaskExecutor
{
	dew CreateContext();

	ISessionScope ExecuteAsync(IStreamContext page, IRenderContext2 resolution, float zoom, CancellationToken token);
}
