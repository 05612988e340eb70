/*
 * Try-pattern handler that may turn an exception raised in a context into error info.
 */
using System;
internal interface IExceptionHandler
{
    bool TryHandle(IErrorContext context, Exception exception, out IErrorInfo error);
}
