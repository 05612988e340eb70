/*
 * Handles an error from an integer code and an exception, and returns an object result.
 */
using System;

internal interface IErrorHandler2
{
    object execute(int code, Exception ex);
}
