/*
 * Opens a stream, reports an int position, and can flush or close.
 */
using System.IO;

internal interface IStreamCursor
{
    Stream OpenStream();

    int GetPosition();

    void Flush();

    void Close();
}
