/*
 * Holds a single stream through a getter and a setter.
 */
using System.IO;

internal interface IStreamHolder
{
    System.IO.Stream GetStream();

    void SetStream(System.IO.Stream stream);
}
