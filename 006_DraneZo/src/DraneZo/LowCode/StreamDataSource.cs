using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the Stream (<see cref="System.IO.Stream"/>) source of data for operation.
/// </summary>
public sealed class StreamDataSource : IDataSource
{
    private readonly Stream _data;

    /// <summary>
    /// Is used to create new instance of <see cref="StreamDataSource"/>.
    /// </summary>
    /// <param name="data">.</param>
    public StreamDataSource(Stream data)
    {
        // The stream is kept as given; no copy is made and null is not rejected.
        _data = data;
    }

    /// <inheritdoc />
    public DataType DataType => DataType.Stream;

    /// <summary>
    /// Gets stream <see cref="Stream"/> object.
    /// </summary>
    public Stream Data => _data;
}
