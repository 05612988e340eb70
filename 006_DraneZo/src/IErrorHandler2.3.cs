/*
 * Handles an error from an int code and its exception, and returns an object.
 */
using System;

internal interface IErrorHandler2
{
	object HandleError(int code, Exception exception);
}
