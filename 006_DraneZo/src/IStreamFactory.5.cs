/*
 * Creates or opens IEntryArchive archives. It also wraps a Stream for a given CompressionMode as
 * an xrq, an rei codec or a CustomStream filter, mostly with an extra bool flag.
 */
using System.IO;
using System.IO.Compression;

interface IStreamFactory
{
	IEntryArchive CreateArchive();

	IEntryArchive OpenArchive(Stream p0);

	xrq CreateCompressionStream(Stream p0, CompressionMode p1, bool p2);

	rei CreateCodec(Stream p0, CompressionMode p1);

	rei CreateCodec(Stream p0, CompressionMode p1, bool p2);

	CustomStream CreateStreamFilter(Stream p0, CompressionMode p1, bool p2);
}
