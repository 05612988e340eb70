/*
 * Wraps a stream as an operation result whose flags always report a stream, never a file or
 * string; only code inside this library can construct one.
 */
using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Represents stream result of operations.
/// </summary>
public sealed class StreamResult : IOperationResult
{
    private readonly System.IO.Stream _data;

    internal StreamResult(System.IO.Stream data)
    {
        _data = data;
    }

    /// <inheritdoc />
    public bool IsFile => false;

    /// <inheritdoc />
    public bool IsStream => true;

    /// <inheritdoc />
    public bool IsString => false;

    /// <inheritdoc />
    public object Data => _data;

    /// <inheritdoc />
    public string? ToFile()
    {
        // IsFile is fixed to false here, so ToFile returns null on every call.
        if (!IsFile)
            return null;
        
        return Data as string;
    }

    /// <inheritdoc />
    public Stream? ToStream()
    {
        return Data as System.IO.Stream;
    }
}
