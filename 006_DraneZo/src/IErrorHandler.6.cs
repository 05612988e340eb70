/*
 * Follows the Try pattern: returns whether the exception was handled and hands back a result.
 */
using System;

internal interface IErrorHandler
{
    bool TryHandle(Matcher matcher, Exception exception, out ush result);
}
