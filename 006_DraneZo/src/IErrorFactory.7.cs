/*
 * Builds error objects from a message, or from an exception with a wrap flag. It also creates
 * event listeners from either a source string or a value.
 */
using System;

internal interface IErrorFactory
{
	joe CreateError(string message);

	joe CreateErrorFromException(Exception exception, bool wrap);

	IEventListener CreateInstance(mky context, yjp type, string source);

	IEventListener CreateInstanceFromValue(mky context, yjp type, object value);
}
