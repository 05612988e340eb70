/*
 * Contract that takes a stream and a PageRange and returns a Stream.
 */
using System.IO;

internal interface IStreamProcessor
{
	Stream Process(Stream stream, PageRange range);
}
