/*
 * Carries an integer status code alongside the exception message; the code can be read and
 * replaced after construction.
 */
using System;

internal sealed class ErrorCodeException4 : ApplicationException
{
	private int errorCode;

	public ErrorCodeException4 (int statusCode, string message)
		: base (message)
	{
		this.errorCode = statusCode;
	}

	public int GetErrorCode ()
	{
		return this.errorCode;
	}

	public void SetErrorCode (int statusCode)
	{
		this.errorCode = statusCode;
	}
}
