using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Represents a data source which holds a <see cref="Stream"/>
/// </summary>
public sealed class StreamDataSource : IDataSource
{
    private Stream _data;

    /// <summary>
    /// Initializes a new instance of the <see cref="StreamDataSource"/> class with the specified parameters
    /// </summary>
    /// <param name="data"><see cref="Stream"/> to use</param>
    public StreamDataSource(Stream data)
    {
        // The stream is kept by reference without a null check, and this class never reads,
        // rewinds or disposes it.
        _data = data;
    }

    /// <inheritdoc/>
    public DataType DataType => DataType.Stream;

    /// <summary>
    /// Gets the <see cref="Stream"/> instance
    /// </summary>
    public Stream Data => _data;
}
