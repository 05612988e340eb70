using System;

/// <summary>
/// Exception that carries a numeric error code
/// </summary>
internal sealed class ErrorCodeException : System.Exception
{
	/// <summary>
	/// Initializes a new instance of the ErrorCodeException class
	/// </summary>
	public ErrorCodeException()
	{
	}

	/// <summary>
	/// Initializes a new instance of the ErrorCodeException class
	/// </summary>
	public ErrorCodeException(String message) : base(message)
	{
	}

	/// <summary>
	/// Stays 0 unless the code constructor or the setter assigns it.
	/// </summary>
	private int errorCode = 0;

	/// <summary>
	/// Initializes a new instance of the ErrorCodeException class with an error code
	/// </summary>
	public ErrorCodeException(int code, String message) : base(message)
	{
		errorCode = code;
	}

	/// <summary>
	/// Gets the error code
	/// </summary>
	/// <returns>Returns the error code</returns>
	public int ErrorCode()
	{
		return errorCode;
	}

	/// <summary>
	/// Sets the error code
	/// </summary>
	/// <param name="value">The error code</param>
	public void ErrorCode(int value)
	{
		errorCode = value;
	}
}
