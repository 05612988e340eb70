/*
 * Serializable exception deriving directly from System.Exception, with empty, message,
 * message-and-inner and serialization constructors that forward to the base.
 */
using System;

[Serializable]
internal sealed class EncodeException : System.Exception
{
    public EncodeException()
    {
    }
    public EncodeException(string message) : base(message)
    {
    }
    public EncodeException(string message, System.Exception innerException) : base(message, innerException)
    {
    }
    protected EncodeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
}
