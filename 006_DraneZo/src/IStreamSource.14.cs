/*
 * Declares a stream provider with a length and Open and Close calls.
 */
using System.IO;

internal interface IStreamSource
{
    Stream GetStream();

    int GetLength();

    void Open();

    void Close();
}
