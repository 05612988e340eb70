/*
 * Parses a Stream into an mje through its single ParseStream method.
 */
using System.IO;

internal interface IStreamParser
{
    mje ParseStream(Stream stream);
}
