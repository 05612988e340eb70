/*
 * Exposes reader options, and a read that takes a session, page content, a scale and a
 * cancellation token and returns a fill source.
 */
using System.Threading;

[ScriptAccess(ScriptAccessKinds.Extended)]
internal interface IAsyncReader
{
	ReaderOptions GetOptions();

	IFillSource Read(IReaderSession session, IPageContent content, float scale, CancellationToken cancellationToken);
}
