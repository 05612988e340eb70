/*
 * Stream source contract with an int position, plus rewind and enable operations.
 */
using System.IO;

internal interface IStreamSource3
{
    Stream GetStream();
    int GetPosition();
    void Rewind();
    void Enable();
}
