/*
 * Matches input from a reader or from bytes, tries to build a node from it, and keeps a closed
 * flag.
 */
#pragma warning disable CS1591
internal interface IDataParser
{
	IAsyncReader GetReader();

	PdfObjectType GetWriter();

	bool IsMatch(IStreamReader reader);

	bool IsMatch(byte[] data);

	bool CanWrite(IByteSink sink);

	bool TryGetNode(byte[] data, IStreamReader reader, out IPdfElement node);

	bool IsClosed();

	void SetClosed(bool closed);
}
#pragma warning restore CS1591
