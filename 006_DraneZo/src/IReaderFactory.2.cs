/*
 * Declares reading a Stream into a pvs result.
 */
using System.IO;

internal interface IReaderFactory
{
    pvs Read(Stream stream);
}
