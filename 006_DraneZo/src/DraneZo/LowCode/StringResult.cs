namespace DraneZo.LowCode;

using System.IO;

/// <summary>
/// Represents result of LLM operations.
/// </summary>
public sealed class StringResult : IOperationResult
{
    private readonly object _data;
    private readonly bool _isFile;
    private readonly bool _isStream;
    private readonly bool _isString;

    /// <summary>
    /// Only a string is ever stored, so IsString is always true and the file and stream views stay
    /// empty.
    /// </summary>
    internal StringResult(string value)
    {
        _data = value;
        _isFile = false;
        _isStream = false;
        _isString = true;
    }

    /// <inheritdoc />
    public bool IsFile => _isFile;

    /// <inheritdoc />
    public bool IsStream => _isStream;

    /// <inheritdoc />
    public bool IsString => _isString;

    /// <inheritdoc />
    public object Data => _data;

    /// <inheritdoc />
    public string? ToFile()
    {
        if (!IsFile)
            return null;

        return Data as string;
    }

    /// <inheritdoc />
    public Stream? ToStream()
    {
        // Data always holds a string or null, so this always returns null.
        return Data as Stream;
    }

    /// <summary>
    /// Returns a string representation of the object.
    /// </summary>
    /// <returns>.</returns>
    public override string ToString()
    {
        // Text may be null when built from a null string, and then ToString returns null.
        if (IsString)
            return Text;

        return base.ToString();
    }

    /// <summary>
    /// Gets the text value of the result.
    /// </summary>
    public string? Text => _data as string
        ;
}
