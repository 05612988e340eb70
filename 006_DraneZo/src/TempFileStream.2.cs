/*
 * A FileStream on a temporary or named file that can delete the file when disposed. The
 * parameterless constructor opens a new temp file for exclusive read and write; the others pick
 * write or read access from the direction.
 */
using System.IO;

internal sealed class TempFileStream : FileStream
{
    private bool deleteOnClose;

    public TempFileStream()
      : base(TempFileStream.CreateTempFileName(), System.IO.FileMode.Create, FileAccess.ReadWrite, FileShare.None)
    {
        this.deleteOnClose = true;
    }

    /// <summary>
    /// Path.GetTempFileName creates an empty file, so with input direction this opens an empty file
    /// for reading.
    /// </summary>
    public TempFileStream(StreamDirection a, bool b)
      : base(TempFileStream.CreateTempFileName(), a == StreamDirection.Output ? FileMode.Create : FileMode.Open, a == StreamDirection.Output ? FileAccess.Write : FileAccess.Read)
    {
        this.deleteOnClose = b;
    }

    public TempFileStream(string a, StreamDirection b, bool c)
      : base(a, b == StreamDirection.Output ? FileMode.Append : FileMode.Open, b == StreamDirection.Output ? FileAccess.Write : FileAccess.Read)
    {
        this.deleteOnClose = c;
    }

    public sealed override void Write(byte[] a, int b, int c) => base.Write(a, b, c);

    /// <summary>
    /// The stream is closed before the delete so the file is no longer held open; any delete error
    /// is swallowed.
    /// </summary>
    protected override void Dispose(bool a)
    {
        base.Dispose(a);
        if (!this.deleteOnClose)
            return;
        try
        {
            File.Delete(this.Name);
        }
        catch
        {
        }
    }

    private static string CreateTempFileName() => Path.GetTempFileName();
}
