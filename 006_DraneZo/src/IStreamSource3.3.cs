using System.IO;

internal interface IStreamSource3
{
    IStreamInfo GetInfo();
    Stream OpenStream();
    /// <summary>
    /// GetLength returns int, so a length above int.MaxValue cannot be reported.
    /// </summary>
    int GetLength();
    bool IsReadable();
}
