/*
 * Declares saving a page context through a writer with save options, both synchronously and
 * asynchronously; only the async form takes a cancellation token.
 */
using DraneZo;
using System.Threading;
using System.Threading.Tasks;

internal interface IDocumentSaver3
{
	void Save(TextWriter2 saveContext, IPdfPageContext document, SaveOptions saveOptions);

	Task SaveAsync(TextWriter2 saveContext, IPdfPageContext document, SaveOptions saveOptions, CancellationToken cancellationToken);
}
