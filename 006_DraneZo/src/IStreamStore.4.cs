/*
 * Disposable stream holder exposing persistent streams, a copy, frame attributes and a frame
 * length; HandleCollisions takes a codec, attributes and a master stream.
 */
using System;
using System.IO;

internal interface IStreamStore : IDisposable
{
    void SetSizeRequestMode(Callback value);

    void SetDependencies(Callback value);

    Stream GetPersistent();

    Stream GetPersistentCopy();

    IAttributeMap4 GetFrameProvider();

    long GetFrameLength();

    Stream GetFillRule();

    void HandleCollisions(IStreamCodec codec, IAttributeMap4 attributes, Stream master);
}
