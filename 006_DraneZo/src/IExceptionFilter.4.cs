/*
 * Lets a filter inspect an exception raised for a Canvas and choose an ExceptionAction.
 */
using System;
internal interface IExceptionFilter
{
    bool TryHandle(Canvas canvas, System.Exception exception, out ExceptionAction action);
}
