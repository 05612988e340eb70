/*
 * Supplies a stream source backed by a file path, opening the file read-only each time a stream is
 * requested.
 */
using System.IO;

#pragma warning disable CS9113 // Параметр не прочитан.

internal sealed class FileStreamSource : StreamSource2
{
    private string path;

    public FileStreamSource(string objectName) => path = objectName;

    public string GetPath() => path;

    public void SetPath(string value) => path = value;

    public override Stream OpenStream()
        => File.OpenRead(path);

    public override long GetLength()
    {
        var info = new FileInfo(path);
        // A missing file reports -1 instead of throwing.
        return false == info.Exists ? -1L : info.Length;
    }

    /// <summary>
    /// Only the path is copied.
    /// </summary>
    public override object Clone() => new FileStreamSource(path);
}
