/*
 * Disposable writer giving info and settings objects, and three Save overloads: to a file path, to
 * a stream, or with options alone.
 */
using System;

internal interface IDocumentWriter2 : IDisposable
{
    IStreamSource2 GetInfo();

    IGraphicsState3 GetSettings();

    void Save(string path, DraneZo.SaveOptions options);

    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);

    void Save(DraneZo.SaveOptions options);
}
