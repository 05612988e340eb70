/*
 * Exception for calculation failures that adds nothing to ReportProcessingException and passes
 * each constructor's arguments to the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[Guid("ebc25cf6-9120-4283-b972-0e5520d00007")]
internal sealed class CalculationException : ReportProcessingException
{
    public CalculationException() : base()
    {
    }

    public CalculationException(string message) : base(message)
    {
    }

    public CalculationException(string message, Exception inner) : base(message, inner)
    {
    }

    /// <summary>
    /// Serialization constructor, so the exception can be rebuilt from SerializationInfo.
    /// </summary>
    protected CalculationException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
