/*
 * Adds path checks, document and stream opening, moving and writing to saving and serialization.
 */
using System.IO;

internal interface IFileSystem : IDocumentSaver, IBytesSerializer
{
    bool Exists(string path);

    DocumentModel2 Open(string path, DocumentModel2.OpenMode mode);

    Stream OpenRead(string path);

    void Move(DocumentModel2 source, DocumentModel2 target);

    void Write(DocumentModel2 document, Stream stream);
}
