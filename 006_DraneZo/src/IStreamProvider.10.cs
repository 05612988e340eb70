/*
 * Supplies a Stream and turns an int mode on or off.
 */
using System.IO;

internal interface IStreamProvider
{
    Stream GetStream();

    void SetStreamMode(int mode, bool enabled);
}
