/*
 * Wraps a file path as a stream source that opens the file for reading and reports its length and
 * whether it exists.
 */
using System.IO;

internal sealed class FileStreamSource : StreamSource
{
    private readonly string path;
    public FileStreamSource(string path)
    {
        this.path = path;
    }

    public string GetPath()
    {
        return path;
    }

    public override System.IO.Stream OpenStream()
    {
        return File.OpenRead(GetPath());
    }

    [ConditionalWrite(false)]
    public override int GetLength()
    {
        // A null path or a missing file gives length 0 instead of an error.
        if (!IsValid())
        {
            return 0;
        }

        FileInfo info = new FileInfo(GetPath());
        return ((int) info.Length);
    }

    [ConditionalWrite(false)]
    public override bool IsValid()
    {
        if (GetPath() == null)
        {
            return false;
        }

        return File.Exists(GetPath());
    }
}
