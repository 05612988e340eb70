using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Data container for <see cref="string"/> type result
/// </summary>
public sealed class StringResult : IOperationResult
{
    private object _data;

    private readonly bool _isFile;
    private readonly bool _isStream;
    private readonly bool _isString;

    /// <summary>
    /// The flags are fixed, so a StringResult always reports a string. ToFile and ToStream both
    /// return null, and Text holds the given value.
    /// </summary>
    internal StringResult(string text)
    {
        _data = text;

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

    /// <summary>
    /// Gets the string data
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

    /// <summary>
    /// Gets a <see cref="string"/> representation
    /// </summary>
    /// <returns><see cref="string"/> item</returns>
    public override string ToString()
    {
        // IsString is always true, so this always returns Text, which is null when the result was
        // built from a null string.
        return IsString ? Text : base.ToString();
    }

    /// <summary>
    /// Gets the output text
    /// </summary>
    public string Text => _data as string;
}
