/*
 * Exception type with message and inner-exception constructors. The private SerializationInfo
 * constructor lets the Serializable type be rebuilt when deserialized.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ConversionException : Exception
{
    public ConversionException()
    {
    }

    public ConversionException(string message) : base(message)
    {
    }

    public ConversionException(string message, Exception innerException) : base(message, innerException)
    {
    }

    private ConversionException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
