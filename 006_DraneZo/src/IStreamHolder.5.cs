/*
 * Holds a Stream that can be read back or replaced.
 */
using System.IO;

internal interface IStreamHolder
{
    Stream GetStream();
    
    void SetStream(Stream stream);
}
