/*
 * Exception derived from RenderException2 that only supplies the four standard constructors,
 * including the serialization one, each passing its arguments straight to the base.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
class ParseException : RenderException2
{

    public ParseException()
    {
    }

    public ParseException(string message)
        : base(message)
    {
    }

    public ParseException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected ParseException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
