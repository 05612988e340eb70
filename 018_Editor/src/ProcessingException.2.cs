/*
 * Plain Exception subclass with a parameterless and a message-only constructor.
 */
using System;

internal class ProcessingException : Exception
{
    public ProcessingException()
    {
    }

    public ProcessingException(string message)
        : base(message)
    {
    }
}
