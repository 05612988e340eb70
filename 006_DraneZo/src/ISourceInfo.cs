/*
 * Describes a source as a file, stream or URL, and exposes its path, stream and open state.
 */
using System.IO;

internal interface ISourceInfo
{
    bool IsFile();
    bool IsStream();
    bool IsUrl();
    bool IsOpen();
    object GetSource();
    string GetPath();
    Stream GetStream();
}
