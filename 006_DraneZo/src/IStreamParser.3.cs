/*
 * Parses a Stream into a ParsedStream.
 */
using System.IO;

internal interface IStreamParser
{
    ParsedStream Parse(System.IO.Stream stream);
}
