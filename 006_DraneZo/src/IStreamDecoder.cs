/*
 * A disposable decoder that decrypts byte arrays, exposes a stream reader and reports a content
 * type.
 */
using System;

internal interface IStreamDecoder : IDisposable
{
    Byte[] Decrypt(Byte[] data);

    ybb GetStreamReader();

    String GetContentType();
}
