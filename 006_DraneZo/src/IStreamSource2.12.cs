/*
 * Readable source giving stream data, an opened stream, an int length and a readability check.
 */
using System.IO;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

using DraneZo;

internal interface IStreamSource2
{
    IStreamData GetData();

    System.IO.Stream OpenStream();

    int GetLength();

    bool CanRead();
}
