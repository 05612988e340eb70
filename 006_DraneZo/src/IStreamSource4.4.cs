/*
 * Stream provider with an int length and rewind and close operations.
 */
using System.IO;

interface IStreamSource4
{
    Stream GetStream();

    int GetLength();

    void Rewind();

    void Close();
}
