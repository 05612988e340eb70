/*
 * Describes a source through four bool checks (read-only, seekable, writable, valid), an object
 * tag and a name, and opens it as a Stream.
 */
using System.IO;

internal interface IConfigSource
{
    bool IsReadOnly();

    bool IsSeekable();

    bool IsWritable();

    bool IsValid();

    object GetTag();

    string GetName();

    Stream OpenStream();
}
