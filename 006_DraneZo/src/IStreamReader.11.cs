/*
 * Reports position and length as long and duration as double. Seek takes an offset with a
 * SeekOrigin, alongside CanSeek, Rewind and an end-of-stream check.
 */
using System.IO;
using System.Xml.XPath;

/// <summary>
/// Generic interface for streaming media
/// </summary>
internal interface IStreamReader
{
    IStateMachine GetStateMachine();
    bgx GetReader();
    bool IsEndOfStream();
    long GetPosition();
    long GetLength();
    double GetDuration();
    bool CanSeek();
    void Seek(long offset, SeekOrigin origin);
    void Rewind();
}
