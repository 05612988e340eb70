/*
 * Refresh hook that loads from a Stream and saves to an IDocumentStream.
 */
using System.IO;

internal interface IStreamLoader2 : IRefreshHook
{
	void Load(Stream stream);

	void Save(IDocumentStream stream);
}
