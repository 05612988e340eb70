/*
 * Describes a named source through capability flags and returns either its value or a Stream
 * opened on it.
 */
using System.IO;

internal interface IDataSource3
{
    bool IsReadable();
    bool IsWritable();
    bool IsCompressed();
    bool IsSeekable();
    object GetValue();
    string GetName();
    Stream OpenStream();
}
