/*
 * Exception carrying an integer error code alongside its message, readable and replaceable after
 * construction.
 */
using System;

internal sealed class ErrorCodeException6 : Exception
{
	public ErrorCodeException6(int errorCode, string message) : base(message)
	{
		this.errorCode = errorCode;
	}

	public int GetErrorCode()
	{
		return errorCode;
	}

	public void SetErrorCode(int errorCode)
	{
		this.errorCode = errorCode;
	}

	private int errorCode;
}
