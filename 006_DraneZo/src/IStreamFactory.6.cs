/*
 * Creates a reader object over a given stream.
 */
using System.IO;

internal interface IStreamFactory
{
	aanu CreateReader(Stream stream);
}
