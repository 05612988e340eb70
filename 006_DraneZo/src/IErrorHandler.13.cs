/*
 * Handles an exception in a context, returning a bool and giving a resolution through an out
 * parameter.
 */
using System;

internal interface IErrorHandler
{
	bool HandleError(ErrorContext context, Exception error, out ErrorResolution resolution);
}
