/*
 * Formula parsing exception with a message and an optional inner exception; the private
 * constructor lets serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ParseException2 : ProcessingException7
{
    public ParseException2()
    {
    }

    public ParseException2(string message) : base(message)
    {
    }

    public ParseException2(string message, Exception inner) : base(message, inner)
    {
    }

    private ParseException2(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
