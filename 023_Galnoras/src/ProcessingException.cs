using System;

/// <summary>
/// This exception type should be used when processing fails
/// </summary>
internal sealed class ProcessingException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessingException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public ProcessingException(string message)
        : base(message)
    { }
}
