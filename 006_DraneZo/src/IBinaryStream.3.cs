/*
 * Stream contract for positioned reading that reports length, position, progress and end state,
 * and supports seeking and closing.
 */
using System.IO;

internal interface IBinaryStream {
    IReaderState GetState();
    IBinaryHolder GetHolder();
    bool CanSeek();
    long GetLength();
    long GetPosition();
    double GetProgress();
    bool IsEof();
    void Seek(long offset, SeekOrigin origin);
    void Close();
}
