/*
 * Builds ErrorInfo from either a message or an Exception. Builds ErrorResult from arguments, a
 * source, and either a message string or an object value.
 */
using System;

internal interface IErrorFactory
{
	ErrorInfo CreateError(string message);

	ErrorInfo CreateErrorFromException(Exception exception, bool rethrow);

	ErrorResult CreateResult(ArgumentList arguments, ErrorSource source, string message);

	ErrorResult CreateResultFromValue(ArgumentList arguments, ErrorSource source, object value);
}
