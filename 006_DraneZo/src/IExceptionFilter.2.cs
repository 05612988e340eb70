/*
 * A try-pattern hook: given the parse context and an exception, it returns whether it handled the
 * exception and passes the outcome out through result.
 */
using System;

internal interface IExceptionFilter
{
    bool TryHandleException(ParseContext context, Exception exception, out ExceptionResult result);
}
