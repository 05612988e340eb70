/*
 * Exception for loader failures, with the usual empty, message, and message-plus-inner-exception
 * constructors.
 */
using System;

internal class LoaderException : System.Exception
{
    public LoaderException()
    {
    }

    public LoaderException(string message) : base(message)
    {
    }

    public LoaderException(string message, System.Exception innerException) : base(message, innerException)
    {
    }
}
