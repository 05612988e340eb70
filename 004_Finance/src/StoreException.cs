using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

/// <summary>
/// Represents errors that occur during library execution.
/// </summary>
[Guid("ebc25cf6-9120-4283-b972-0e5520d00009")]
internal class StoreException : ReportProcessingException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StoreException" /> class.
    /// </summary>
    public StoreException() : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StoreException" /> class with the specified error message.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    public StoreException(string message) : base(message)
    {
    }

    /// <param name="info">The serialization information.</param>
    /// <param name="context">The streaming context.</param>
    protected StoreException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
