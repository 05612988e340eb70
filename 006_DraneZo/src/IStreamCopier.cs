/*
 * Copies a document object to a text writer, synchronously or as a task, returning a long, and
 * reads one back by reference.
 */
using System.Threading.Tasks;

internal interface IStreamCopier
{
	Task<long> CopyAsync(TextWriter2 writer, IDocumentObject value);

	long Copy(TextWriter2 writer, IDocumentObject value);

	void Read(IStreamReader2 reader, ref IDocumentObject value);
}
