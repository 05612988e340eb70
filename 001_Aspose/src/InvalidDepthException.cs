/*
 * Exception type with an optional message and inner exception. The protected constructor restores
 * an instance during serialization, as the Serializable attribute requires.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class InvalidDepthException : ExceptionBase
{
    public InvalidDepthException()
    {
    }

    public InvalidDepthException(string message)
        : base(message)
    {
    }

    public InvalidDepthException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected InvalidDepthException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
