namespace DraneZo.LowCode;

using System.IO;

/// <summary>
/// Represents the Stream (<see cref="System.IO.Stream"/>) to save data.
/// </summary>
public class StreamSaveTarget : ISaveTarget
{
    private readonly Stream _stream;

    /// <summary>
    /// Is used to create new instance of <see cref="StreamSaveTarget"/>.
    /// </summary>
    /// <param name="stream">.</param>
    public StreamSaveTarget(Stream stream)
    {
        // The stream is stored as given; null is accepted and disposal is left to the caller.
        _stream = stream;
    }

    /// <inheritdoc />
    public DataType SaveTarget => DataType.Stream;

    /// <summary>
    /// Gets stream <see cref="Stream"/> object.
    /// </summary>
    public Stream Data => _stream;
}
