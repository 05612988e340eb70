/*
 * Exception that carries an integer code alongside its message, and the code can be read or
 * replaced after construction.
 */
using System;

internal sealed class CodedException2 : ApplicationException
{
	private int errorCode;

	public CodedException2(int code, string message)
		: base(message)
	{
		errorCode = code;
	}

	public int GetErrorCode()
	{
		return errorCode;
	}

	public void SetErrorCode(int code)
	{
		errorCode = code;
	}
}
