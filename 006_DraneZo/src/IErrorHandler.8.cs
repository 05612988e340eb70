/*
 * Lets a host handle an exception; it returns a bool and passes an ErrorResult back through an out
 * parameter.
 */
using System;

internal interface IErrorHandler
{
    bool   HandleError(Host host, Exception exception, out ErrorResult result);
}
