/*
 * An application exception that carries a changeable integer error code alongside its message.
 */
using System;
internal sealed class ErrorCodeException3 : ApplicationException
{
	private int code;

	public ErrorCodeException3(int code, string message)
		: base(message)
	{
		this.code = code;
	}

	internal int GetCode()
	{
		return code;
	}

	internal void SetCode(int value)
	{
		code = value;
	}
}
