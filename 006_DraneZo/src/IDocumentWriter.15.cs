/*
 * Finalizable writer that accepts an output Stream and writes a kse document.
 */
using System.IO;

internal interface IDocumentWriter : IFinalizable
{
    void WriteToStream(System.IO.Stream stream);
    void WriteDocument(kse document);
}
