/*
 * Disposable session pairing a reader and a writer, with Save overloads for a file path, a stream
 * or no explicit target.
 */
using System;

internal interface IDocumentSession : System.IDisposable
{
    IDataStream GetReader();
    IPageContext GetWriter();
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
}
