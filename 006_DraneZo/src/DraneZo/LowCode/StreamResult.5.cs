using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Data container for <see cref="Stream"/> type result
/// </summary>
public sealed class StreamResult : IOperationResult
{
    private Stream _data;

    /// <summary>
    /// Wraps the stream by reference and never disposes it. Because IsFile is always false, ToFile
    /// always returns null, while ToStream returns the stream.
    /// </summary>
    internal StreamResult(Stream result)
    {
        this._data = result;
    }

    /// <inheritdoc />
    public bool IsFile => false;

    /// <inheritdoc />
    public bool IsStream => true;

    /// <inheritdoc />
    public bool IsString => false;

    /// <summary>
    /// Gets the <see cref="Stream"/> instance
    /// </summary>
    public object Data => _data;

    /// <summary>
    /// Gets <see cref="string"/> representation
    /// </summary>
    /// <returns><see cref="string"/> or null instance if the result is not <see cref="string"/> type</returns>
    public string ToFile() => IsFile ? Data as string : null;

    /// <summary>
    /// Gets the <see cref="Stream"/> instance
    /// </summary>
    /// <returns><see cref="Stream"/> or null instance if the result is not <see cref="Stream"/> type</returns>
    public Stream ToStream() => Data as Stream;
}
