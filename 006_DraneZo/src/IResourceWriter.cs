/*
 * Releasable writer that collects context accessors and writes itself to a stream.
 */
using System.IO;

internal interface IResourceWriter : IReleasable
{
	void Write(Stream stream);
	void Add(ContextAccessor accessor);
}
