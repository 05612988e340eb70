/*
 * Exception that carries an integer code next to its message; SetErrorCode can change the code
 * after construction.
 */
using System;

internal sealed class ErrorCodeException : global::System.Exception
{
    private int errorCode;

    public ErrorCodeException(int code, string message)
        : base(message)
    {
        errorCode = code;
    }

    public int GetErrorCode()
    {
        return errorCode;
    }

    public void SetErrorCode(int value)
    {
        errorCode = value;
    }
}
