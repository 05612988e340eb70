/*
 * Parses a whole stream into a tao result.
 */
using System.IO;

internal interface IStreamParser
{
    tao Parse(Stream stream);
}
