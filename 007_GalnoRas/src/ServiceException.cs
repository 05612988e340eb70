/*
 * Exception type with a parameterless constructor and a message constructor.
 */
using System;

internal class ServiceException : Exception
{
    public ServiceException()
    {
    }

    public ServiceException(string message): base(message)
    {
    }
}
