using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Saves a <see cref="Stream"/> at the specified path
/// </summary>
public class StreamSaveTarget : ISaveTarget
{
    private readonly Stream _stream;
    /// <summary>
    /// Initializes a new instance of <see cref="StreamSaveTarget"/> class
    /// </summary>
    /// <param name="stream"><see cref="Stream"/> (memory buffer) to save a result</param>
    public StreamSaveTarget(Stream stream)
    {
        // Kept by reference; no path is involved, and this class never disposes or repositions the
        // stream.
        this._stream = stream;
    }

    /// <inheritdoc/>
    public DataType SaveTarget => DataType.Stream;

    /// <summary>
    /// Gets the <see cref="Stream"/> instance
    /// </summary>
    public Stream Data => _stream;
}
