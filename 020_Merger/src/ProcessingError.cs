/*
 * Exception derived from LoaderException with the three usual constructors, each passing its
 * arguments unchanged to the base class.
 */
using System;

internal sealed class ProcessingError : LoaderException
{
    public ProcessingError()
    {
    }

    public ProcessingError(string message)
        : base(message)
    {
    }

    public ProcessingError(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
