/*
 * Try-pattern handler: returns true when it handles the exception within the sat scope, and result
 * is meaningful only then.
 */
using System;

internal interface IExceptionHandler
{
    bool TryHandle(sat scope, Exception exception, out xwd result);
}
