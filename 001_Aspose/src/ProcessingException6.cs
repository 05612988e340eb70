/*
 * An exception type with the usual message, inner-exception and serialization constructors, each
 * passing straight to Exception and adding no state of its own.
 */
#pragma warning disable CS1591

using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProcessingException6 : Exception
{
    public ProcessingException6()
    {
    }

    public ProcessingException6(string message)
        : base(message)
    {
    }

    public ProcessingException6(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// This constructor lets the Serializable exception be rebuilt from serialized data.
    /// </summary>
    protected ProcessingException6(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
