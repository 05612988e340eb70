/*
 * Tries to handle a message and its exception, returning true or false and passing a cix out.
 */
using System;

internal interface IErrorHandler
{
    bool TryHandle(Message message, Exception exception, out cix result);
}
