/*
 * Checks, opens, copies and writes hsz files by path, or opens a plain Stream.
 */
using System.IO;

internal interface IResourceResolver2 : IDocumentSaver2, IBinarySerializer
{
    bool Exists(string path);

    hsz Open(string path, hsz.hta mode);

    Stream Open(string path);

    void Copy(hsz source, hsz target);

    void Write(hsz file, Stream data);
}
