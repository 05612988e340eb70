/*
 * Writes an IDocumentState2 to an IByteWriter using SaveOptions, either synchronously or as a
 * cancellable Task.
 */
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal interface IDocumentSavingAsync
{
	void Save(IByteWriter writer, IDocumentState2 state, SaveOptions saveOptions);

	Task SaveAsync(IByteWriter writer, IDocumentState2 state, SaveOptions saveOptions, CancellationToken cancellationToken);
}
