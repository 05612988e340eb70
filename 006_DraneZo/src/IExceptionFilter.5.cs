/*
 * Try-pattern filter that maps a jdo context and an exception to a dbs out result.
 */
using System;

internal interface IExceptionFilter
{
    bool TryFilter(jdo context, System.Exception exception, out dbs result);
}
