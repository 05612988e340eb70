/*
 * Checks, opens, copies and saves named aani entries, and also opens them as raw Streams.
 */
using System.IO;
internal interface IResourceArchive : IStreamWriter, yvd
{
    bool Exists(string name);
    aani Open(string name, aani.aano mode);
    Stream OpenStream(string name);
    void Copy(aani source, aani target);
    void Save(aani entry, Stream output);
}
