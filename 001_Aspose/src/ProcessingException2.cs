/*
 * Exception type with no added data, offering the usual message and inner-exception constructors
 * plus the private constructor used for deserialization.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProcessingException2 : Exception
{
    public ProcessingException2()
    {
    }

    public ProcessingException2(string message)
        : base(message)
    {
    }

    public ProcessingException2(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    private ProcessingException2(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
