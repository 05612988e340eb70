/*
 * Loads a source from a file path or a stream and hands it back.
 */
using System.IO;

internal interface ISourceHolder
{
    sgf GetSource();
    void Load(string path);
    void Load(Stream stream);
}
