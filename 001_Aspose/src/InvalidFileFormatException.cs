/*
 * Defines a serializable IOException subtype that only forwards the standard constructors to its
 * base and adds no fields.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class InvalidFileFormatException : IOException
{
    public InvalidFileFormatException() : base()
    {
    }

    public InvalidFileFormatException(String message)
        : base(message)
    {
    }

    public InvalidFileFormatException(String message, Exception cause)
        : base(message, cause)
    {
    }

    /// <summary>
    /// Serialization constructor, used when an instance is rebuilt from serialized data.
    /// </summary>
    private InvalidFileFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
