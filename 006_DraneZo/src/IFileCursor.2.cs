/*
 * Cursor over a file that reports position, length, progress and end state. It also supports
 * seeking, using the standard SeekOrigin, and flushing.
 */
using System.IO;

internal interface IFileCursor
{
    ITextNode GetFileInfo();
    IBinaryData GetDirectory();
    bool CanRead();
    long GetPosition();
    long GetLength();
    double GetProgress();
    bool IsAtEnd();
    void Seek(long offset, SeekOrigin origin);
    void Flush();
}
