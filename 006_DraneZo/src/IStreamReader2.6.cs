/*
 * Reads an aaqk result from a System.IO stream.
 */
using System.IO;

internal interface IStreamReader2
{
    aaqk ReadFrom(Stream stream);
}
