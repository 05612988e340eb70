/*
 * Disposable stream bundle offering plain, raw and decoded stream views, a length, compression
 * parameters, and callback parts that can be added or removed. WriteStream takes a transformer,
 * parameters and a source stream.
 */
using System;
using System.IO;

internal interface IStreamPackage : IDisposable
{
    void AddPart(ActionCallback part);

    void RemovePart(ActionCallback part);

    Stream GetStream();

    Stream GetRawStream();

    INamedNodeCollection GetCompression();

    long GetLength();

    Stream GetDecodedStream();

    void WriteStream(IStreamTransformer transformer, INamedNodeCollection parameters, Stream stream);
}
