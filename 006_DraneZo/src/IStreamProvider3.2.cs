/*
 * Supplies a stream, and releases an id with a flag that controls disposal.
 */
using System.IO;

internal interface IStreamProvider3
{
    Stream GetStream();
    void Release(int id, bool dispose);
}
