/*
 * Opens a stream for a document node, with a writable flag and optional options.
 */
#pragma warning disable 1591
internal interface IStreamOpener
{
	OpenedStream OpenStream(IDocumentNode node, bool writable);
	OpenedStream OpenStream(IDocumentNode node, bool writable, StreamOptions options);
}
