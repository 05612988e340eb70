/*
 * Renders with a scale and cancellation token, returning a brush, and reports progress.
 */
using System.Threading;

internal interface IAsyncRenderer
{
	RenderProgress GetProgress();

	IBrushBase RenderAsync(IParserSession session, IPageContext2 context, float scale, CancellationToken cancellationToken);
}
