/*
 * Receives an integer code together with an Exception and returns an object result.
 */
using System;

internal interface IErrorHandler2
{
    object HandleError(int code, Exception exception);
}
