/*
 * Parses a Stream into ParsedData.
 */
using System.IO;

internal interface IStreamParser
{
    ParsedData Parse(Stream stream);
}
