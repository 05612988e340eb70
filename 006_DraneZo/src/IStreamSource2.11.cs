/*
 * Opens a Stream and reports its length, with Rewind and Close calls.
 */
using System.IO;

interface IStreamSource2
{
    Stream OpenStream();
    int GetLength();
    void Rewind();
    void Close();
}
