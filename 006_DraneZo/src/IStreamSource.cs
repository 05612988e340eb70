/*
 * Stream provider with a length and explicit Open and Close2 calls.
 */
using System.IO;

internal interface IStreamSource
{
    Stream GetStream();
    int GetLength();
    void Open();
    void Close2();
}
