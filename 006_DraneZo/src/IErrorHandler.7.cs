/*
 * Try-pattern handler returning whether it dealt with an exception raised in a Context, with a guo
 * result out.
 */
using System;

internal interface IErrorHandler
{
    bool TryHandle(Context glyphInfo, Exception e, out guo handling);
}
