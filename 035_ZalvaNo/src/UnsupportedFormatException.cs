using System;

/// <summary>
/// Thrown by FileConverter for a file whose extension no converter takes.
/// </summary>
internal sealed class UnsupportedFormatException : Exception
{
    internal UnsupportedFormatException(string message) : base(message)
    {
    }
}
