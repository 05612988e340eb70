/*
 * Path-based store with an existence check and two Open overloads, one returning qw and one a
 * Stream. It also offers copying and writing.
 */
using System.IO;

internal interface IFileStore : IStreamWriter3, IByteTransformer
{
    bool Exists(string path);
    qw Open(string path, qw.qx mode);
    Stream Open(string path);
    void Copy(qw source, qw target);
    void Write(qw target, Stream stream);
}
