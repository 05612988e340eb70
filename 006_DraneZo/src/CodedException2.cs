/*
 * An application exception that carries an integer code along with its message; the code can be
 * read and replaced after construction.
 */
using System;

internal sealed class CodedException2 : ApplicationException
{
	private int code;

	public CodedException2(int code, string message)
		: base(message)
	{
		this.code = code;
	}

	public int GetCode()
	{
		int result = code;
		return result;
	}

	public void SetCode(int value)
	{
		code = value;
	}
}
