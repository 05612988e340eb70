/*
 * Saves content from a sic reader to either a stream or a file name.
 */
using System.IO;

internal interface IStreamSink
{
    void Save(sic reader, Stream stream);
    void Save(sic reader, string filename);
}
