/*
 * Payload source that reports its kind, its int size and whether it is compressed, and opens a
 * Stream.
 */
using System.IO;

internal interface IPayloadSource
{
    ContentKind GetPayload();

    Stream OpenStream();

    int GetPayloadSize();

    bool IsCompressed();
}
