/*
 * Handles an exception for a context; implementations must assign result before returning.
 */
using System;

internal interface IErrorHandler
{
	bool HandleError(hwe context, Exception exception, out tvd result);
}
