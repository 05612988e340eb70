/*
 * Serializable exception deriving from LoadException2, with empty, message, message-and-inner and
 * serialization constructors that each pass straight to the base.
 */
using System;

[Serializable]
internal sealed class DecodeException : LoadException2
{
    public DecodeException()
    {
    }

    public DecodeException(string message) : base(message)
    {
    }

    public DecodeException(string message, System.Exception innerException) : base(message, innerException)
    {
    }

    protected DecodeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
}
