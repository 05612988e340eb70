using System.IO;

/// <summary>
/// Builds an in-memory stream with a StreamWriter over it the first time GetWriter is called.
/// GetBuffer returns that stream, which stays null until GetWriter has run.
/// </summary>
internal sealed class BufferedTextWriter : IWriterSource
{
    private System.IO.Stream _stream;
    private System.IO.TextWriter _writer;

    [System.Runtime.CompilerServices.SpecialName]
    public System.IO.TextWriter GetWriter ()
    {
        if (_writer == null)
        {
            _stream = new System.IO.MemoryStream();
            _writer = new System.IO.StreamWriter(_stream);
        }
        return _writer;
    }

    public System.IO.Stream GetBuffer ()
    {
        return _stream;
    }
}
