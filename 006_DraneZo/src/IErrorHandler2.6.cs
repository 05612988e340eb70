/*
 * Contract that receives an error code together with its exception and returns an untyped object
 * as its result.
 */
using System;

internal interface IErrorHandler2
{
    object HandleError(int code, Exception exception);
}
