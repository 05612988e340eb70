/*
 * Named source that loads from a stream or from a file path.
 */
using System.IO;

internal interface IStreamSource3
{
    string GetSourceName();
    void Load(System.IO.Stream stream);
    void Load(string path);
}
