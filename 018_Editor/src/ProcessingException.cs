using System;

/// <summary>A <see cref="ProcessingException"/> is thrown whenever a problem occurs during processing.</summary>
internal sealed class ProcessingException : Exception
{
    public ProcessingException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Preserves the underlying failure as InnerException for diagnosis.
    /// </summary>
    public ProcessingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
