/*
 * Store over IResourceWriter and asc: existence checks, opening as rir with an rir.riv mode or as
 * a Stream, copying and writing.
 */
using System.IO;

internal interface IResourceStore : IResourceWriter, asc
{
    bool Exists(string path);

    rir Open(string path, rir.riv mode);

    Stream Open(string path);

    void Copy(rir source, rir target);

    void Write(rir target, Stream content);
}
