/*
 * Collects written bytes in an in-memory stream and copies them to a target stream only when the
 * wrapper is closed. Write only appends to the memory stream. Close rewinds it, copies it to the
 * target in 16 KB chunks, then flushes and closes the target. An instance made with the
 * parameterless constructor has no target, so its data is dropped on Close.
 */
using System.IO;

/// <summary>
/// Collects written data in memory and copies it to the target stream when closed.
/// </summary>
internal sealed class BufferedOutputStream : StreamWrapper
{
    private readonly Stream _target;

    public BufferedOutputStream() : base(new MemoryStream())
    {
    }

    public BufferedOutputStream(Stream target) : this()
    {
        // The parameterless constructor this one chains to has already installed the memory stream
        // as innerStream.
        _target = target;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        innerStream.Write(buffer, offset, count);
    }

    public override bool CanRead
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return true; }
    }

    public override void Close()
    {
        // The copy is skipped when there is no target or the inner stream cannot be rewound and
        // read back. The inner stream is still closed afterwards.
        if (_target != null && innerStream.CanSeek && innerStream.CanRead)
        {
            innerStream.Seek(0L, SeekOrigin.Begin);
            var buffer = new byte[16384];
            int read;
            while ((read = innerStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                _target.Write(buffer, 0, read);
            }
            _target.Flush();
            _target.Close();
        }
        innerStream.Close();
        base.Close();
    }
}
