/*
 * Holder whose Stream can be read and replaced.
 */
using System.IO;

internal interface IStreamHolder
{
    Stream GetStream();
    void SetStream(Stream p0);
}
